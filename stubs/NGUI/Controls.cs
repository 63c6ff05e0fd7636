// Stand-in for NGUI's progress bar, slider, toggle and event delegates (an Asset Store package,
// not on any registry here).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();

	private readonly Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

// A value in [0, 1]; onChange runs when it changes, with current set to this bar.
public class UIProgressBar : MonoBehaviour {
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float barValue;

	public float value {
		get { return barValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == barValue) return;
			barValue = v;
			current = this;
			EventDelegate.Execute(onChange);
		}
	}

	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar {
}

public class UIToggle : MonoBehaviour {
	public bool value;

	void OnClick() { value = !value; }
}
