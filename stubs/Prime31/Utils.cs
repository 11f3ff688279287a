// Stand-in for the billing plug-in's helpers (Prime31.Utils): logs an object, or each item of a list.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if(items != null && !(obj is string))
			{
				List<string> lines = new List<string>();
				foreach(object item in items)
				{
					lines.Add(item == null ? "null" : item.ToString());
				}
				Debug.Log("[" + string.Join(", ", lines) + "]");
			}
			else
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
			}
		}
	}
}
