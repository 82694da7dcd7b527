// Stand-in for the NGUI interface library (not rebuilt): the widgets, grid and click listener that
// the menu scripts use. Nothing is drawn; a click is GameObject.SendMessage("OnClick").
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UIAtlas : MonoBehaviour {
}

public class UISprite : MonoBehaviour {
	public string spriteName;
	public UIAtlas atlas;
	public int depth;
	public Color color;
	public float fillAmount = 1f;
}

public class UI2DSprite : MonoBehaviour {
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour {
}

public class UIPanel : MonoBehaviour {
	public Vector2 clipOffset;
}

/// <summary>
/// Lays its children out in one column, now or on its next update when repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour {
	public bool repositionNow;
	public float cellHeight = 100f;

	void Update() {
		if (repositionNow) {
			Reposition();
		}
	}

	public void Reposition() {
		repositionNow = false;
		int theRow = 0;
		foreach (Transform theChild in transform) {
			theChild.localPosition = new Vector3(0f, -cellHeight * theRow++, 0f);
		}
	}
}

/// <summary>
/// Hands a click on its object to onClick, with the clicked object.
/// </summary>
public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject theGO);

	public VoidDelegate onClick;

	void OnClick() {
		if (null != onClick) {
			onClick(gameObject);
		}
	}

	public static UIEventListener Get(GameObject theGO) {
		UIEventListener theListener = theGO.GetComponent<UIEventListener>();
		return null != theListener ? theListener : theGO.AddComponent<UIEventListener>();
	}
}
