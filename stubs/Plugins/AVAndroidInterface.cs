// Stand-in for the native Android plug-in: store page, e-mail, app version and the device's push token.
using System;
using UnityEngine;

public static class AVAndroidInterface
{
	/// <summary>Opens the store page of the package.</summary>
	public static void RateGame(string title, string package)
	{
		Application.OpenURL("market://details?id=" + package);
	}

	public static class Notification
	{
		public static void OpenEmail(string to, string subject, string body)
		{
			Application.OpenURL("mailto:" + to + "?subject=" + subject + "&body=" + body);
		}

		public static string GetVersion()
		{
			return Application.version;
		}
	}

	public static class PushNotifications
	{
		private const string KEY_DEVICE_TOKEN = "device_push_token";

		// The object the token was last sent to; compared by reference.
		private static GameObject s_DeliveredTo;

		/// <summary>
		/// Registers with the push service as a device does: sends this device's token (made once,
		/// then kept) to the "AVPushNotificationManager" object, once per such object.
		/// </summary>
		public static void Initialize()
		{
			GameObject manager = GameObject.Find("AVPushNotificationManager");
			if (manager == null || (object)manager == (object)s_DeliveredTo)
				return;

			string token = PlayerPrefs.GetString(KEY_DEVICE_TOKEN, string.Empty);
			if (token.Length == 0)
			{
				token = Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString(KEY_DEVICE_TOKEN, token);
				PlayerPrefs.Save();
			}

			s_DeliveredTo = manager;
			manager.SendMessage("OnPushNotificationIDRecieved", token);
		}
	}
}
