using UnityEngine;
using System;

/// <summary>
/// Sends the pending item upgrades to the server before the menu moves on.
/// </summary>
public class ItemUpgradePanel : MonoBehaviour {

	/// <summary>
	/// Accepted upgrades are kept and the backup cleared; a refusal or a network error restores the
	/// backup and refunds it. onDone runs either way, at once when nothing is pending.
	/// </summary>
	public void SendItemsUpgradeRequest(Action onDone)
	{
		if(!ItemUpgradeManager.getIsUpgradePending())
		{
			onDone();
			return;
		}
		ServerCallHandler.UpgradeItems(this, delegate(ServerConstants.ResponceStatusCodes code, string message) {
			if(code == ServerConstants.ResponceStatusCodes.Success)
			{
				ItemUpgradeManager.clearBackupData();
				ItemUpgradeManager.setIsUpgradePending(0);
			}
			else
			{
				ServerCallHandler.PrintMessageInLog("Upgrade failed: " + message);
				ItemUpgradeManager.Reset();
			}
			onDone();
		});
	}
}
