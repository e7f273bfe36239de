// Stand-in for the NGUI plug-in (widgets, lists, scroll views, UIPlayTween, UIEventListener) as the game's
// screens call it. Nothing is drawn: labels, inputs and sprites hold what a screen shows, UIPlayTween shows or
// hides its target, lists keep their child items, and NGUIInput fires what a touch would (press, release, click).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A drawn element: colour, alpha, depth and size.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = Mathf.Clamp01(value); }
	}
	public Vector2 localSize { get { return new Vector2(width, height); } }
}

/// <summary>A text line: holds the text it shows.</summary>
public class UILabel : UIWidget
{
	string text_ = "";
	public Color effectColor = Color.black;

	public string text
	{
		get { return text_; }
		set { text_ = value ?? ""; }
	}
	/// <summary>The project's own NGUI addition: text that may carry escaped line breaks ("\n" written out).</summary>
	public string textEx
	{
		get { return text_; }
		set { text = value == null ? "" : value.Replace("\\n", "\n"); }
	}
}

/// <summary>An atlas picture: holds its sprite name and atlas.</summary>
public class UISprite : UIWidget
{
	string spriteName_ = "";
	public UIAtlas atlas;

	public string spriteName
	{
		get { return spriteName_; }
		set { spriteName_ = value ?? ""; }
	}
}

/// <summary>A picture from a texture (a downloaded image).</summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>A sprite atlas; only referenced.</summary>
public class UIAtlas : MonoBehaviour { }

/// <summary>A text entry; its value is the text its label shows.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	string value_ = "";

	public string value
	{
		get { return value_; }
		set
		{
			value_ = value ?? "";
			if (label != null) label.text = value_;
		}
	}
}

/// <summary>The base of sliders and scroll bars: a value from 0 to 1.</summary>
public class UIProgressBar : MonoBehaviour
{
	float value_ = 1f;
	public float value
	{
		get { return value_; }
		set { value_ = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

/// <summary>The clipping panel of a scroll view.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset = Vector2.zero;

	/// <summary>How far content with these bounds must move to sit inside the clip area: nothing is drawn, so never.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}

/// <summary>A scroll view: its items are the children of its transform; dragging does not happen here.</summary>
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();
	public OnDragNotification onDragFinished;

	/// <summary>The panel on the same object.</summary>
	public UIPanel panel
	{
		get { return GetComponent<UIPanel>() ?? gameObject.AddComponent<UIPanel>(); }
	}

	/// <summary>The bounds of the content: every child at its local position.</summary>
	public Bounds bounds
	{
		get
		{
			Transform[] items = transform.children_.ToArray();
			if (items.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
			var b = new Bounds(items[0].localPosition, Vector3.zero);
			foreach (Transform t in items) b.Encapsulate(t.localPosition);
			return b;
		}
	}

	/// <summary>Back to the start of the content.</summary>
	public void ResetPosition() { panel.clipOffset = Vector2.zero; }

	/// <summary>A mouse-wheel scroll: nothing to move, as nothing is drawn.</summary>
	public void Scroll(float delta) { }
}

/// <summary>Lays its children out in rows and columns; the children are its items.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Items per row; 0 puts them all in one column.</summary>
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform.children_.ToArray())
		{
			if (!t.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : 0;
			int y = maxPerLine > 0 ? i / maxPerLine : i;
			t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

/// <summary>Stacks its children top to bottom; the children are its items.</summary>
public class UITable : MonoBehaviour
{
	public float rowHeight = 100f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform.children_.ToArray())
		{
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0f, -i * rowHeight, t.localPosition.z);
			i++;
		}
	}
}

/// <summary>
/// A recycled list: the children of its transform are the rows it shows. Row i has real index -i when the list
/// runs downward (minIndex below zero, as the game's vertical lists set it) and i when it runs sideways.
/// WrapContent calls onInitializeItem(row, i, realIndex) for each row whose real index is within
/// [minIndex, maxIndex] (any index when the two are equal).
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
	public OnInitializeItem onInitializeItem;
	public int itemSize = 100;
	public int minIndex;
	public int maxIndex;

	bool Downward { get { return !(minIndex >= 0 && maxIndex > 0); } }

	void Start() { WrapContent(); }

	/// <summary>Puts the rows in the order of their names and lays them out.</summary>
	public void SortAlphabetically()
	{
		List<Transform> rows = transform.children_.OrderBy(t => t.gameObject.name, StringComparer.Ordinal).ToList();
		transform.children_.Clear();
		transform.children_.AddRange(rows);
		for (int i = 0; i < rows.Count; i++)
			rows[i].localPosition = Downward ? new Vector3(0f, -i * itemSize, 0f) : new Vector3(i * itemSize, 0f, 0f);
	}

	/// <summary>Initializes every row it shows.</summary>
	public void WrapContent()
	{
		Transform[] rows = transform.children_.ToArray();
		for (int i = 0; i < rows.Length; i++)
		{
			int realIndex = Downward ? -i : i;
			if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex)) continue;
			if (onInitializeItem != null) onInitializeItem(rows[i].gameObject, i, realIndex);
		}
	}
}

/// <summary>Plays a screen's open or close animation: forward shows the target, reverse hides it.</summary>
public class UIPlayTween : MonoBehaviour
{
	/// <summary>The object shown or hidden; its own object when not set.</summary>
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool resetOnPlay;

	public void Play(bool forward)
	{
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		target.SetActive(forward);
	}
}

/// <summary>Forwards the touch messages of its object to delegates: what UIEventListener.Get(go).onClick receives.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

/// <summary>
/// The stand-in for a touch on the screen (NGUI's UICamera), for the host program: a tap on an object sends it
/// OnPress(true), OnPress(false) and OnClick, as NGUI does, which reaches every UIEventListener delegate and the
/// game's own OnClick methods; typing sets the text an input or label shows.
/// </summary>
public static class NGUIInput
{
	/// <summary>A tap (press, release, click) on the object; false when it is missing or inactive.</summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Press(go, true);
		Press(go, false);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>A press (true) or release (false) on the object.</summary>
	public static void Press(GameObject go, bool pressed)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Typing into a field: sets the UIInput value (and its label), else the UILabel text; then, as the field's
	/// inspector-wired change notification would, sends OnChangeInput to the nearest object at or above the field
	/// that has that method. False when the object has neither an input nor a label.
	/// </summary>
	public static bool Type(GameObject go, string text)
	{
		if (go == null) return false;
		UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
		UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
		if (input != null) input.value = text;
		else if (label != null) label.text = text;
		else return false;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			bool received = false;
			foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
				received |= Engine.Call(mb, "OnChangeInput", null, false);
			if (received) break;
		}
		return true;
	}

	/// <summary>What an object shows: its input's value, else its label's text, else its sprite's name; null if none.</summary>
	public static string Shown(GameObject go)
	{
		if (go == null) return null;
		UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
		if (input != null) return input.value;
		UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
		if (label != null) return label.text;
		UISprite sprite = go.GetComponents<UISprite>().FirstOrDefault();
		return sprite != null ? sprite.spriteName : null;
	}
}
