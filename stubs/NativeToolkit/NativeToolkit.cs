// Stand-in for Native Toolkit (NativeToolkit): the device's local notifications, kept in a list and printed.
using System.Collections.Generic;
using UnityEngine;

public static class NativeToolkit
{
	public class LocalNotification
	{
		public string Title;
		public string Message;
		public int Id;
		public int DelayInMinutes;
		public string Sound;
		public bool Vibrate;
		public string SmallIcon;
		public string LargeIcon;
	}

	// What is scheduled on the device (tests read it).
	public static readonly List<LocalNotification> Scheduled = new List<LocalNotification>();

	public static void ClearAllLocalNotifications()
	{
		Scheduled.Clear();
		Host.Out.WriteLine("[notification] cleared all");
	}

	// A notification with the same id replaces the earlier one, as on the device.
	public static void ScheduleLocalNotification(string title, string message, int id = 0, int delayInMinutes = 0, string sound = "default_sound",
		bool vibrate = false, string smallIcon = "ic_notification", string largeIcon = "ic_notification_large")
	{
		Scheduled.RemoveAll(n => n.Id == id);
		Scheduled.Add(new LocalNotification { Title = title, Message = message, Id = id, DelayInMinutes = delayInMinutes,
			Sound = sound, Vibrate = vibrate, SmallIcon = smallIcon, LargeIcon = largeIcon });
		Host.Out.WriteLine("[notification] #" + id + " in " + delayInMinutes + " min: " + title + " - " + message);
	}
}
