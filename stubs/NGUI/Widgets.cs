// Stand-in for the NGUI UI library: the widgets (UIWidget, UI2DSprite, UITexture, UILabel), UIPanel, UIRoot and UIAnchor.
// Nothing is drawn: they keep the values the game sets and reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	// The pixel size of the widget's image; zero when it has none.
	protected virtual Vector2 imageSize
	{
		get { return Vector2.zero; }
	}

	// Sizes the widget to its image.
	public void MakePixelPerfect()
	{
		Vector2 size = imageSize;
		if (size.x > 0 && size.y > 0)
		{
			width = Mathf.RoundToInt(size.x);
			height = Mathf.RoundToInt(size.y);
		}
	}
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;

	public Texture mainTexture
	{
		get { return sprite2D != null ? sprite2D.texture : null; }
	}

	protected override Vector2 imageSize
	{
		get { return sprite2D != null ? new Vector2(sprite2D.rect.width, sprite2D.rect.height) : Vector2.zero; }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	protected override Vector2 imageSize
	{
		get { return mainTexture != null ? new Vector2(mainTexture.width, mainTexture.height) : Vector2.zero; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	// Clip rectangle; the game widens its width (z).
	public Vector4 baseClipRegion;

	// Nothing is drawn, so there are no draw calls to refresh or rebuild.
	public void Refresh()
	{
	}

	public void RebuildAllDrawCalls()
	{
	}
}

public class UIRoot : MonoBehaviour
{
	// The height of the virtual screen the UI is laid out for.
	public int manualHeight = 720;
}

// Keeps the screen anchoring settings (camera, container, offset as a fraction of its size); the layout is the scene's.
public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
	public GameObject container;
	public Vector2 relativeOffset;
}
