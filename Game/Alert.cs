/*
 * Shows pooled alert popups. Show plays the alert sound, then reuses a returned UIAlert or
 * instantiates the prefab under this object. JobsDone pushes a finished alert back onto the static
 * stack for reuse, and Show depends on Awake having set the instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Alert : MonoBehaviour
{
	private static Stack<UIAlert> mAlerts = new Stack<UIAlert>();
	public UIAlert AlertPrefab;
	private static Alert mInstance;

	public static Alert Instance => mInstance;

	private void Awake()
	{
		mInstance = this;
	}

	public static void Show(string EnDialog, string FaDialog, AlertType type)
	{
		SoundManager.PlayAlert();
		Instance.NewAlert().Show(EnDialog, FaDialog, type);
	}

	private UIAlert NewAlert()
	{
		if (mAlerts.Count > 0)
		{
			return mAlerts.Pop();
		}
		return Instantiate(AlertPrefab, transform);
	}

	public static void JobsDone(UIAlert alert)
	{
		mAlerts.Push(alert);
	}
}
