// Stands in for the Unity engine: immediate-mode GUI styles, gizmos and scriptable objects hold what is set; nothing is drawn.
using System;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { normal = new GUIStyleState(); }
		public GUIStyleState normal { get; set; }
		public int fontSize { get; set; }
	}

	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class ScriptableObject : Object
	{
	}
}
