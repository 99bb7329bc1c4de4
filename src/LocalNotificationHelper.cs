/*
 * Schedules, cancels and clears Android local notifications by calling static methods of a Java
 * helper class through AndroidJavaObject. Each scheduling method takes the next id from the
 * counter stored in PlayerPrefs under "notifictionId", passes it to the Java side and writes it
 * back after the call. CancleAllNotification cancels a range of ids derived from that counter,
 * clears the notifications and resets the counter to 0.
 */
using UnityEngine;
using System;

//封装了在有些机型关闭了通知栏是显示后的来调用本地推送的功能
public class LocalNotificationHelper
{
    //一天 24小时 * 60分 * 60秒 = 86400 秒
    public static int ONE_DAY_TOTAL_SECONDS = 24 * 60 * 60;

    //可以推送的最大条数
    public static int MaxNotificationCount = 50;

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing, so the first notification gets id 1;
    /// the using declaration disposes the Java object when the method returns.
    /// </summary>
    public static void ShowNotificationDelay(string titile, string content, int delay)
    {
        using AndroidJavaObject jo = new AndroidJavaObject("com.WeldaTra.AndroidPlugin.NotificationHelper");
        if (jo != null)
        {
            int id = PlayerPrefs.GetInt("notifictionId"); //id从0开始
            id++;
            jo.CallStatic("ShowNotificationOneTime", id, string.Empty, titile, content, delay);
            PlayerPrefs.SetInt("notifictionId", id);
        }
    }

    public static void ShowNotifictionInDaySpecialTime(string titile, string content, DateTime time)
    {

        int id = PlayerPrefs.GetInt("notifictionId"); //id从0开始
        id++;
        using AndroidJavaObject jo = new AndroidJavaObject("com.WeldaTra.AndroidPlugin.NotificationHelper");
        if (jo != null)
        {
            // The DateTime is split into six separate integers for the Java call; its Kind is not
            // passed on.
            jo.CallStatic("ShowNotificationSpecialTime", id, string.Empty, titile, content,
                time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
            PlayerPrefs.SetInt("notifictionId", id);
        }
    }
    public static void ShowNotificationRepeated(string titile, string content, int firstHour, int firstMinite, int firstSeconds, int intervalSeconds)
    {

        using AndroidJavaObject jo = new AndroidJavaObject("com.WeldaTra.AndroidPlugin.NotificationHelper");
        if (jo != null)
        {
            int id = PlayerPrefs.GetInt("notifictionId"); //id从0开始
            id++;
            jo.CallStatic("ShowNotificationRepeated", id, string.Empty, titile, content,
            firstHour, firstMinite, firstSeconds, intervalSeconds);
            PlayerPrefs.SetInt("notifictionId", id);
        }
    }

    public static void SetNotificationOpenTips()
    {
        using AndroidJavaObject jo = new AndroidJavaObject("com.WeldaTra.AndroidPlugin.NotificationHelper");
        // Passes the Java call a prompt telling the user to enable the notification bar in
        // settings.
        string tip = "通知栏没有打开，请去设置页面设置";
        if (jo != null)
        {
            jo.CallStatic("OpenNotificationPanelSetting", tip);
        }
    }

    public static void ClearNotification()
    {
        using AndroidJavaObject jo = new AndroidJavaObject("com.WeldaTra.AndroidPlugin.NotificationHelper");
        if (jo != null)
        {
            jo.CallStatic("ClearNotification");
        }
    }

    public static void CancleAllNotification()
    {
        int maxId = PlayerPrefs.GetInt("notifictionId");
        // Cancels ids 0 through maxId + MaxNotificationCount inclusive, creating one Java object
        // per id: with a counter of 3 that is ids 0 to 53, 54 calls.
        for (int i = 0; i <= (maxId + MaxNotificationCount); i++)
        {
            CancelSetNotification(i);
        }

        ClearNotification();
        // With the counter back at 0, the next scheduled notification gets id 1 again.
        PlayerPrefs.SetInt("notifictionId", 0);
        
    }

    public static void CancelSetNotification(int id)
    {
        using AndroidJavaObject jo = new AndroidJavaObject("com.WeldaTra.AndroidPlugin.NotificationHelper");
        if (jo != null)
        {
            jo.CallStatic("CancelNotification", id);
        }
    }
}
