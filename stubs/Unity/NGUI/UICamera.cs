// Stand-in for NGUI's UICamera and UIAnchor (headless): the UI camera list and the tap, NGUI's click event.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

public class UICamera : MonoBehaviour
{
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public delegate void VoidDelegate(GameObject go);

	/// <summary>Called for every tap, before the tapped object's own handlers.</summary>
	public static VoidDelegate onClick;

	public EventType eventType = EventType.UI_3D;
	public bool allowMultiTouch = true;

	static readonly List<UICamera> list = new List<UICamera>();
	static Camera mCurrentCamera;

	static UICamera() => Loop.OnReset(() =>
	{
		onClick = null;
		mCurrentCamera = null;
		list.Clear();
		UIButton.current = null;
		UIToggle.current = null;
		UIInput.current = null;
		UIProgressBar.current = null;
	});

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() => list.Remove(this);

	/// <summary>The camera of the first enabled UICamera.</summary>
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera uc in list)
				if (uc != null && uc.isActiveAndEnabled) return uc.GetComponent<Camera>();
			return null;
		}
	}

	/// <summary>The camera that handled the last tap (before any tap: the main UI camera).</summary>
	public static Camera currentCamera
	{
		get => mCurrentCamera != null ? mCurrentCamera : mainCamera;
		set => mCurrentCamera = value;
	}

	/// <summary>
	/// Taps the object, as a touch on it would: first the static onClick, as NGUI 3 calls it, then OnClick() goes to
	/// every enabled behaviour on it, then its buttons run onPlayAudio and onClick, then wiring (a handler the prefab
	/// wires to the button or toggle), and last its UIEventListener's onClick. An inactive object, or one with a disabled
	/// button or collider, takes no tap (false). During the tap UIButton.current and UIToggle.current are the object's button and toggle.
	/// </summary>
	public static bool Tap(GameObject go, Action wiring = null)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton[] buttons = go.GetComponents<UIButton>();
		foreach (UIButton b in buttons) if (!b.isEnabled) return false;
		foreach (Collider c in go.GetComponents<Collider>()) if (!c.enabled) return false;

		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UICamera uc = NGUITools.Own<UICamera>(t.gameObject);
			if (uc != null) { mCurrentCamera = uc.GetComponent<Camera>(); break; }
		}

		UIButton buttonBefore = UIButton.current;
		UIToggle toggleBefore = UIToggle.current;
		UIButton.current = buttons.Length > 0 ? buttons[0] : null;
		UIToggle toggle = NGUITools.Own<UIToggle>(go);
		if (toggle != null) UIToggle.current = toggle;
		try
		{
			if (onClick != null) NGUITools.Run(() => onClick(go));
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				if (mb != null && mb.enabled && go.activeInHierarchy) Messages.Send(mb, "OnClick");
			foreach (UIButton b in buttons)
			{
				UIButton.current = b;
				EventDelegate.Execute(b.onPlayAudio);
				EventDelegate.Execute(b.onClick);
			}
			if (wiring != null) NGUITools.Run(wiring);
			foreach (UIEventListener l in go.GetComponents<UIEventListener>())
				if (l.onClick != null) NGUITools.Run(() => l.onClick(go));
		}
		finally
		{
			UIButton.current = buttonBefore;
			UIToggle.current = toggleBefore;
		}
		return true;
	}
}

/// <summary>Keeps an object at a screen edge in a real UI; headless only the camera is kept.</summary>
public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera { get; set; }
}
