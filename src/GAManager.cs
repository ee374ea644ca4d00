using UnityEngine;

/// <summary>
/// Analytics front: design events go to GameAnalytics.
/// </summary>
public static class GAManager {

	public static void LogDesignEvent(string eventName)
	{
		GA.API.Design.NewEvent(eventName);
	}
}
