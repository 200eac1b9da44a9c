// Stands in for NGUI 2.x input: UICamera, UIEventListener, UIButtonMessage, UICheckbox, UISlider, UIInput (events come as OnClick etc. messages).
using UnityEngine;

// Holds the current touch and the raycast of the UI cameras; input itself arrives as messages.
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public Vector2 totalDelta;
	}

	// -1 the left mouse button, 0 and up touches
	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;

	public bool useTouch = true;

	// The first hit under screen position inPos seen by an enabled UI camera.
	public static bool Raycast(Vector3 inPos, out RaycastHit hit)
	{
		foreach (UICamera uc in FindObjectsOfType<UICamera>())
		{
			Camera cam = uc.GetComponent<Camera>();
			if (!uc.enabled || cam == null) continue;
			if (Physics.Raycast(cam.ScreenPointToRay(inPos), out hit))
			{
				lastHit = hit;
				return true;
			}
		}
		hit = new RaycastHit();
		return false;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public FloatDelegate onScroll;
	public VectorDelegate onDrag;
	public ObjectDelegate onDrop;
	public KeyCodeDelegate onKey;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
	void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// On a click, sends functionName (with this game object) to target, or to its own game object.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// A click toggles it; a checked one in a radio group unchecks the others under radioButtonRoot.
public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value) Set(value); }
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}

// The value runs 0..1; the foreground is scaled along x to show it.
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	float mValue = 1f;
	Vector3 mFullScale;
	bool mScaleKept;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			mValue = Mathf.Clamp01(value);
			if (foreground == null) return;
			if (!mScaleKept) { mFullScale = foreground.localScale; mScaleKept = true; }
			foreground.localScale = new Vector3(mFullScale.x * mValue, mFullScale.y, mFullScale.z);
		}
	}
}

// Holds the typed text and shows it on its label, or defaultText when empty and not selected.
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText = "";
	string mText = "";
	bool mSelected;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; Show(); }
	}

	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; Show(); }
	}

	void Show()
	{
		if (label != null) label.text = mText.Length == 0 && !mSelected ? defaultText : mText;
	}
}
