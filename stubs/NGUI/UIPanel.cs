// Stands in for NGUI 2.x panels and layout: UIPanel, UIRoot, UIViewport, UIDraggablePanel, UIDragPanelContents, UICenterOnChild, SpringPanel, SpringPosition, UIGrid, UITable.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// x, y: centre of the clipped area in the panel's space; z, w: its width and height
	public Vector4 clipRange;
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}

public class UIDraggablePanel : MonoBehaviour
{
	// which axes the contents may move along
	public Vector3 scale = new Vector3(1f, 0f, 0f);

	// Moves the contents by relative, the clipped area staying where it is on screen.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null) return;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

internal static class NGUIMath
{
	// Share of the way a spring of this strength covers in deltaTime.
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float step = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, step);
		return cumulative;
	}
}

// Springs a panel to target, moving its clipped area the other way so the contents scroll.
public class SpringPanel : IgnoreTimeScale
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;
	float mThreshold;

	protected void Update()
	{
		float delta = UpdateRealTimeDelta();
		Vector3 before = transform.localPosition;
		if (mThreshold == 0f) mThreshold = (target - before).magnitude * 0.005f;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, delta));
		bool done = mThreshold >= (target - after).magnitude;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector3 offset = after - before;
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.mThreshold = 0f;
		sp.enabled = true;
		return sp;
	}
}

public class SpringPosition : IgnoreTimeScale
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;
	float mThreshold;

	protected void Update()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		Vector3 before = worldSpace ? transform.position : transform.localPosition;
		if (mThreshold == 0f) mThreshold = (target - before).magnitude * 0.001f;
		Vector3 after = Vector3.Lerp(before, target, NGUIMath.SpringLerp(strength, delta));
		bool done = mThreshold >= (target - after).magnitude;
		if (done) after = target;
		if (worldSpace) transform.position = after;
		else transform.localPosition = after;
		if (done) enabled = false;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.mThreshold = 0f;
		sp.enabled = true;
		return sp;
	}
}

// Springs the draggable panel above it so the child nearest the clipped area's centre is centred.
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected void OnEnable() { Recenter(); }

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		UIPanel panel = drag != null ? drag.GetComponent<UIPanel>() : null;
		if (panel == null) return;
		Transform dt = panel.transform;
		Vector3 center = new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);
		float min = float.MaxValue;
		Transform closest = null;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (dt.InverseTransformPoint(t.position) - center).sqrMagnitude;
			if (d < min) { min = d; closest = t; }
		}
		if (closest == null) { mCenteredObject = null; return; }
		mCenteredObject = closest.gameObject;
		Vector3 offset = dt.InverseTransformPoint(closest.position) - center;
		if (drag.scale.x == 0f) offset.x = 0f;
		if (drag.scale.y == 0f) offset.y = 0f;
		if (drag.scale.z == 0f) offset.z = 0f;
		SpringPanel.Begin(drag.gameObject, dt.localPosition - offset, springStrength).onFinished = onFinished;
	}
}

static class Layout
{
	// The children to lay out: active ones, by name when sorted, else in their order.
	public static List<Transform> Children(Transform parent, bool sorted)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in parent)
			if (t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}

// Lays the active children out in cells, maxPerLine to a line (0: one line).
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;

	protected void Start() { Reposition(); }

	protected void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in Layout.Children(transform, sorted))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

// Lays the active children out top to bottom (columns to a row when columns > 0), each by its size:
// the widgets under it, their scale times their printed size.
public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;
	public bool sorted;

	protected void Start() { Reposition(); }

	protected void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	static Vector2 Size(Transform t)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			Vector3 s = w.transform.localScale;
			Vector2 rel = w is UILabel ? ((UILabel)w).relativeSize : Vector2.one;
			size.x = Mathf.Max(size.x, s.x * rel.x);
			size.y = Mathf.Max(size.y, s.y * rel.y);
		}
		return size;
	}

	public void Reposition()
	{
		List<Transform> children = Layout.Children(transform, sorted);
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in children)
		{
			Vector2 size = Size(t);
			t.localPosition = new Vector3(x + padding.x, -y - padding.y, t.localPosition.z);
			rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
			x += size.x + padding.x * 2f;
			if (columns <= 0 || ++col >= columns)
			{
				col = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}
}
