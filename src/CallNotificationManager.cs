/*
 * Static holder for a three-value notification kind, with an initialize call and a per-kind delete
 * call.
 */
using UnityEngine;

public static class CallNotificationManager
{
	public enum NotificationType
	{
		GoldenChest,
		SilverChest,
		Booster
	}


	public static void Initalize()
	{
	}

	public static void DeleteNotification(NotificationType notificationTypes)
	{

	}
}
