// Stand-in for the billing plug-in's helpers (Prime31.Utils): logs each item of a list.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			List<string> lines = new List<string>();
			foreach(object item in (IEnumerable)obj)
			{
				lines.Add(item == null ? "null" : item.ToString());
			}
			Debug.Log("[" + string.Join(", ", lines) + "]");
		}
	}
}
