/*
 * Starts a Java-side library on Android only: init saves its settings in static fields and creates
 * one persistent GameObject with this component, whose Awake passes the current activity and those
 * settings to the Java class's static init. Awake relies on init having set the fields first.
 */
using UnityEngine;

namespace ir.brisato.plugin
{
	public class adsdk : MonoBehaviour
	{
		private void Awake()
		{
			// On other systems Awake does nothing.
			if (!SystemInfo.operatingSystem.Contains("android") && !SystemInfo.operatingSystem.Contains("Android"))
			{
				return;
			}
			Debug.Log("aaaaaaaa unity awake sdk");
			DontDestroyOnLoad(gameObject);
			AndroidJNI.AttachCurrentThread();
			UniyInterface = new AndroidJavaClass("ir.brisato.Unity.UniyInterface");
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			Debug.Log(UniyInterface);
			UniyInterface.CallStatic("init", currentActivity, developerId, isTestMode, isEnable);
		}

		public static void init(string _developerId, bool _isTestMode, bool _isEnable)
		{
			if (!SystemInfo.operatingSystem.Contains("android") && !SystemInfo.operatingSystem.Contains("Android"))
			{
				return;
			}
			Debug.Log("aaaaaaaa unity init sdk");
			// Repeat calls stop here, so settings passed after the first call are ignored.
			if (adsdkObject != null)
			{
				return;
			}
			Debug.Log("aaaaaaaa unity init sdk2");
			developerId = _developerId;
			isEnable = _isEnable;
			isTestMode = _isTestMode;
			adsdkObject = new GameObject();
			adsdkObject.name = "adsdk";
			DontDestroyOnLoad(adsdkObject);
			adsdkObject.AddComponent<adsdk>();
		}

		private static string developerId;

		private static bool isTestMode;

		private static bool isEnable;

		private static GameObject adsdkObject;

		private static AndroidJavaClass UniyInterface;
	}
}
