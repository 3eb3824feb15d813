// Stand-in for the NGUI user-interface kit: widgets, sprites, labels and panels (draws nothing).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	int mWidth = 100;
	int mHeight = 100;
	public int depth;
	public float alpha = 1f;

	public virtual int width { get { return mWidth; } set { mWidth = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	// Nothing is drawn, so no draw call exists.
	public UIDrawCall drawCall { get { return null; } }

	// Left, bottom, right, top of the widget, centred on its position.
	public Vector4 drawingDimensions {
		get { return new Vector4(-width / 2f, -height / 2f, width / 2f, height / 2f); }
	}

	public virtual Shader shader { get; set; }
}

public class UISprite : UIWidget {
	public string spriteName;

	// Missing art: every sprite uses the one placeholder atlas.
	public UIAtlas atlas { get { return UIAtlas.placeholder; } }

	// The prefab descriptions carry no sprite names (a shadow's art, say), so a sprite with no name
	// stands on the blank placeholder too.
	public UISpriteData GetAtlasSprite() {
		return new UISpriteData();
	}
}

// The placeholder atlas: any non-empty name is a blank sprite of one fixed size.
public class UIAtlas {
	internal static readonly UIAtlas placeholder = new UIAtlas();

	public UISpriteData GetSprite(string name) {
		if (string.IsNullOrEmpty(name)) return null;
		return new UISpriteData();
	}
}

public class UISpriteData {
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget {
	public string text = "";

	// 20 px a character of the longest line, 20 px a line.
	public override int width {
		get {
			int n = 0;
			foreach (string line in (text ?? "").Split('\n')) n = Mathf.Max(n, line.Length);
			return n * 20;
		}
		set { }
	}
	public override int height {
		get { return string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length * 20; }
		set { }
	}
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour {
	public int depth;
	public float alpha = 1f;
	public UIDrawCall.Clipping clipping;
	public Vector2 clipOffset;

	public Vector2 GetViewSize() {
		return new Vector2(Screen.width, Screen.height);
	}
}

public class UIDrawCall {
	public enum Clipping { None, SoftClip }

	public int renderQueue;
	public int sortingOrder;
}
