// Stand-in for NGUI's widgets (an Asset Store package, not on any registry here): what the game's
// scripts call, nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;

	public Vector3 worldCenter { get { return transform.position; } }
}

public class UISprite : UIWidget {
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UIButton : MonoBehaviour {
}

public class UICamera : MonoBehaviour {
	public static Vector2 lastTouchPosition;
}

public static class NGUITools {
	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
}

// Sets the alpha of the object's widget at once; delay is kept.
public class TweenAlpha : MonoBehaviour {
	public float delay;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null) widget.alpha = alpha;
		return tween;
	}
}
