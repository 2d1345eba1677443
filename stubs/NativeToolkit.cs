// Stand-in for the native toolkit plugin's local notifications: a plain stand-in that keeps and prints them.
using System.Collections.Generic;
using UnityEngine;

public class NativeToolkit : MonoBehaviour
{
    static readonly List<string> notifications = new List<string>();

    public static void ScheduleLocalNotification(string title, string message, int id, int delayInMinutes,
        string sound, bool vibrate, string smallIcon, string largeIcon)
    {
        notifications.Add(title + ": " + message);
        Engine.Print("Notification " + id + " scheduled in " + delayInMinutes + " min: " + title + ": " + message);
    }

    public static void ClearAllLocalNotifications()
    {
        Engine.Print("Notifications cleared (" + notifications.Count + ")");
        notifications.Clear();
    }
}
