/*
 * Serializable record of an in-app notification: text, image path, popup type, visibility rule,
 * and an optional link, store or promotion target. The full constructor and SetNotification assign
 * the same twelve values, so an instance can be created empty and filled later. The end time is
 * set asynchronously: ScheduleNewTime subscribes SetNewTime to a DfManager's onTimeReceived, and
 * SetNewTime unsubscribes itself and stores the received time plus days in timeEnding.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MasterNotification  {

    public enum MasterNotificationType { NonPopup, Popup };
    public enum MasterNotificationVisibility { Session, Days, View, EveryXSessions, SpecificSessions};

    public string title;
	public string description;
	public string imagePath;
	public MasterNotificationType notificationType;
	public MasterNotificationVisibility notificationVisibility;

	public int days;
	public bool isViewed;
	public bool isShown;
	public int sessions;
	public bool hasLink;
	public string notificationLink;
	public bool isAppStoreLink;
	public DataContainer.RatingPlatform myAppStore;

	public string promotionBundleID;
	/// <summary>
	/// Stays empty until SetNewTime runs; it then holds DateTime.ToString output, so its text
	/// format follows the current culture.
	/// </summary>
	public string timeEnding = string.Empty;
    public int promotionGameID = -1;
    public int iOSID = -1;
    public List<int> sessionNumbers;

    /// <summary>
    /// Excluded from serialization; it only carries the manager from ScheduleNewTime to SetNewTime,
    /// which needs it to unsubscribe.
    /// </summary>
    [NonSerialized]
    private DfManager dfman;

    public MasterNotification(string title, string description, string iconPath, MasterNotificationType notificationType, MasterNotificationVisibility notificationVisibility, int days, int sessions, bool hasLink, string notificationURL, bool isAppStoreLink, DataContainer.RatingPlatform myAppStore, string promotionBundleID)
	{
        this.title = title;
        this.description = description;
        this.imagePath = iconPath;
        this.notificationType = notificationType;
        this.notificationVisibility = notificationVisibility;
        this.days = days;
        this.sessions = sessions;
        this.hasLink = hasLink;
        this.notificationLink = notificationURL;
        this.isAppStoreLink = isAppStoreLink;
        this.myAppStore = myAppStore;
        this.promotionBundleID = promotionBundleID;
    }

    /// <summary>
    /// Leaves every field at its initializer or default value; SetNotification can fill them
    /// afterwards.
    /// </summary>
    public MasterNotification()
    {
        
    }

    public void SetNotification(string title, string description, string iconPath, MasterNotificationType notificationType, MasterNotificationVisibility notificationVisibility, int days, int sessions, bool hasLink, string notificationURL, bool isAppStoreLink, DataContainer.RatingPlatform myAppStore, string promotionBundleID)
    {
        this.title = title;
        this.description = description;
        this.imagePath = iconPath;
        this.notificationType = notificationType;
        this.notificationVisibility = notificationVisibility;
        this.days = days;
        this.sessions = sessions;
        this.hasLink = hasLink;
        this.notificationLink = notificationURL;
        this.isAppStoreLink = isAppStoreLink;
        this.myAppStore = myAppStore;
        this.promotionBundleID = promotionBundleID;
    }

    public void SetNewTime(string time)
    {
        // Unsubscribing first makes the handler run once per ScheduleNewTime call, and it requires
        // dfman to be set, so SetNewTime must not be called before ScheduleNewTime.
        dfman.onTimeReceived -= SetNewTime;
        DateTime curTime = Helpers.GetTimeFromString(time);
        // For example, with days = 7 a received time of noon on the 1st gives an ending of noon on
        // the 8th.
        DateTime ending = curTime.AddDays(days);
        timeEnding = ending.ToString();
    }

    public void ScheduleNewTime(DfManager dfman)
    {
        this.dfman = dfman;
        dfman.onTimeReceived += SetNewTime;
    }
}
