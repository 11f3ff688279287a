// Stand-in for the NGUI UI library: layout and scrolling (UIGrid, UITable, UIScrollView, UIDragScrollView, SpringPosition).
using System;
using UnityEngine;

// Lays its active children out in a row, one every cellWidth along x.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(i * cellWidth, 0f, child.localPosition.z);
			i++;
		}
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}
}

// A table layout: only the flag the game sets.
public class UITable : MonoBehaviour
{
	public bool repositionNow;
}

// A horizontal strip moved by the drags of its UIDragScrollViews. The game added pages (the number of pages of
// the strip), showTutorial (true until the view is dragged or cancelTutorial is set) and cancelTutorial.
public class UIScrollView : MonoBehaviour
{
	public int pages = 1;
	public bool cancelTutorial;
	bool mDragged;
	bool mStarted;
	Vector3 mStartPosition;

	public bool showTutorial
	{
		get { return !mDragged && !cancelTutorial; }
	}

	void Start()
	{
		mStartPosition = transform.localPosition;
		mStarted = true;
	}

	// Back to where the view stood at its start.
	public void ResetPosition()
	{
		if (mStarted) transform.localPosition = mStartPosition;
	}

	internal void Drag(Vector2 delta)
	{
		if (!enabled) return;
		mDragged = true;
		SpringPosition spring = GetComponent<SpringPosition>();
		if (spring != null) spring.enabled = false;
		Vector3 pos = transform.localPosition;
		pos.x += delta.x;
		transform.localPosition = pos;
	}
}

// Passes the drags of its object to a scroll view: the one set, else the first in its parents.
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Awake()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	void OnDrag(Vector2 delta)
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (enabled && scrollView != null) scrollView.Drag(delta);
	}
}

// Moves its object's local position toward target over the frames, then stops on it.
public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 pos = transform.localPosition;
		float k = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		pos = pos + (target - pos) * k;
		if ((target - pos).sqrMagnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
