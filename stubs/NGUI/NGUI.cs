// Stand-in for NGUI (global namespace, as NGUI has it): widgets hold their values, nothing is drawn.
// A click reaches the button's own scripts as OnClick (EngineHost.SendMessage); UIButtonMessage then
// sends its function name to its target, as NGUI's does, and UIButtonActivate shows or hides its
// target; a tweener runs for its duration and then tells its event receiver. Called members only.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public string spriteName = string.Empty;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		EngineHost.SendMessage(target != null ? target : gameObject, functionName, gameObject);
	}
}

// Shows or hides its target when clicked, as NGUI's does.
public class UIButtonActivate : MonoBehaviour {
	public GameObject target;
	public bool state = true;

	void OnClick() {
		if (target != null) target.SetActive(state);
	}
}

public class UIGrid : MonoBehaviour {
	public bool repositionNow;
}

public class UIDraggablePanel : MonoBehaviour { }

public class UIDragPanelContents : MonoBehaviour {
	public UIDraggablePanel draggablePanel;
}

public class UIFont : MonoBehaviour { }

public class UITweener : MonoBehaviour {
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	// The old NGUI name: back to the start of the tween.
	public void Reset() {
		elapsed = 0;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < duration) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) EngineHost.SendMessage(eventReceiver, callWhenFinished, this);
	}
}

public class TweenScale : UITweener { }
public class TweenAlpha : UITweener { }
public class TweenPosition : UITweener { }

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}
}
