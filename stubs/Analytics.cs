// Stand-ins for the analytics and content plug-ins: GameAnalytics (GA.API.Design) and Upsight
// (UpsightAdmanager) log what they are sent. No service is reached.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("[GA] " + eventName);
			}
		}
	}
}

public class UpsightAdmanager : MonoBehaviour
{
	public void SendContentRequest(string placement)
	{
		Debug.Log("[Upsight] content " + placement);
	}
}
