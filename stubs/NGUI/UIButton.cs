// Stand-in for the NGUI user-interface kit: buttons, toggles, click listeners and the click delivery
// of NGUI's camera (no real input; the host calls UICamera.Click).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class EventDelegate {
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback call) {
		callback = call;
	}

	public void Execute() {
		if (callback != null) callback();
	}

	// Replaces the list contents with this one callback.
	public static void Set(List<EventDelegate> list, Callback callback) {
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate del in new List<EventDelegate>(list)) del.Execute();
	}
}

public class UIToggle : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	// Setting a different value stores it and runs onChange.
	public bool value {
		get { return mValue; }
		set {
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public static class UICamera {
	// A click as NGUI's camera delivers it: a toggle on go flips, then go's listener gets onClick.
	public static void Click(GameObject go) {
		UIToggle toggle = go.GetComponent<UIToggle>();
		if (toggle != null && toggle.enabled) toggle.value = !toggle.value;
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener != null && listener.onClick != null) listener.onClick(go);
	}
}
