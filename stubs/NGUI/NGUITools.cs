// Stand-in for the NGUI UI library: the NGUITools helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	// A clone of prefab under parent, keeping the prefab's local position, rotation and scale; a null prefab
	// fails as instantiating null does.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	// The first T on the transform or one of its parents.
	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	// Tells the widgets of go that their parent changed; nothing is drawn here, so there is nothing to recompute.
	public static void MarkParentAsChanged(GameObject go)
	{
	}
}
