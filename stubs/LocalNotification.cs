// Stand-in for the local-notification plug-in: a device service that isn't here. It keeps the
// scheduled notifications by id and writes each call as a line.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

	public static void CancelNotification(int id)
	{
		Scheduled.Remove(id);
		Engine.Say("notification " + id + " cancelled");
	}

	public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		Scheduled[id] = title + ": " + message;
		Engine.Say("notification " + id + " scheduled every " + timeout + " s from " + delay + " s: " + title);
	}
}
