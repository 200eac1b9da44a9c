// Stand-in for Prime31.Utils: logs an object or each item of a list.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string)
			{
				Debug.Log(obj);
				return;
			}
			foreach (object item in items)
			{
				Debug.Log(item);
			}
		}
	}
}
