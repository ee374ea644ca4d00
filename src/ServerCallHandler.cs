/*
 * Runs the leaderboard and item-upgrade requests as coroutines on a caller's MonoBehaviour. Each
 * public method packs its arguments into a dictionary and starts Call. Call sends them through
 * GameServer.Send and reports a code, a message and the raw response. LoadLeaderboard unpacks that
 * response into a LeaderBoard and a news list, while UpgradeItems forwards only the code and
 * message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's client of its server: each call runs as a coroutine on the given MonoBehaviour and
/// calls back with Success or a failure code.
/// </summary>
public class ServerCallHandler {

	public static void LoadLeaderboard(MonoBehaviour host, int type, Action<ServerConstants.ResponceStatusCodes, string, LeaderBoard, List<LeaderBoardNewsBo>> callback)
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		args["type"] = type;
		args["score"] = PreferenceManager.getKillShots();
		host.StartCoroutine(Call("leaderboard", args, delegate(ServerConstants.ResponceStatusCodes code, string message, Dictionary<string, object> response) {
			// On failure board and news are both null, so callers must check the code before using
			// them.
			if(code != ServerConstants.ResponceStatusCodes.Success)
			{
				callback(code, message, null, null);
				return;
			}
			LeaderBoard board = new LeaderBoard();
			// Values are unboxed with (int), so each key must hold a boxed int, and news a
			// List<string>, or the cast throws inside this callback.
			board.count = (int)response["count"];
			board.Top1Percent = (int)response["top1"];
			board.Top5Percent = (int)response["top5"];
			board.Top20Percent = (int)response["top20"];
			board.Top50Percent = (int)response["top50"];
			board.MonthlyRemainingSeconds = (int)response["monthlyRemainingSeconds"];
			board.MonthlyRewardLeaderBoard = (int)response["monthlyReward"];
			List<LeaderBoardNewsBo> news = new List<LeaderBoardNewsBo>();
			foreach(string line in (List<string>)response["news"])
				news.Add(new LeaderBoardNewsBo { text = line });
			callback(code, message, board, news);
		}));
	}

	/// <summary>
	/// Sends the item levels and the cash and gold spent on them since the last backup.
	/// </summary>
	public static void UpgradeItems(MonoBehaviour host, Action<ServerConstants.ResponceStatusCodes, string> callback)
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		args["cash"] = ItemUpgradeManager.getCashDelta();
		args["gold"] = ItemUpgradeManager.getGoldDelta();
		for(int i = 0; i < ItemUpgradeManager.itemsListLength; i++)
		{
			// Keys run gun0, gun1 and so on, and each holds four levels in the order damage,
			// stability, zoom, capacity.
			args["gun" + i] = new int[] { PreferenceManager.getAirGunDamageLevel(i), PreferenceManager.getAirGunStabilityLevel(i),
				PreferenceManager.getAirGunZoomLevel(i), PreferenceManager.getAirGunCapacityLevel(i) };
		}
		host.StartCoroutine(Call("upgradeItems", args, delegate(ServerConstants.ResponceStatusCodes code, string message, Dictionary<string, object> response) {
			callback(code, message);
		}));
	}

	public static void PrintMessageInLog(string message)
	{
		Debug.Log("[ServerCall] " + message);
	}

	static IEnumerator Call(string request, Dictionary<string, object> args, Action<ServerConstants.ResponceStatusCodes, string, Dictionary<string, object>> done)
	{
		// Yielding first moves the send and the callback to a later frame, out of the caller's
		// StartCoroutine call.
		yield return null;
		Dictionary<string, object> response;
		string error;
		// On success the message is the request name itself; any failure becomes NetworkError with
		// Send's error text.
		if(GameServer.Send(request, args, out response, out error))
			done(ServerConstants.ResponceStatusCodes.Success, request, response);
		else
			done(ServerConstants.ResponceStatusCodes.NetworkError, error, response);
	}
}
