// Stand-in for the UI toolkit plug-in (NGUI): widgets, labels, sprites, slider, scroll view, panel,
// wrap content, event listener, tween and helpers. Nothing is drawn: a label prints its text when it
// changes while active or comes into view (the host's screen), and a widget is visible while active and inside its
// panel's clip area. Text is measured as a fixed width per character.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick, onDragStart, onDragEnd, onDragOver, onDragOut;
    public BoolDelegate onPress, onHover;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go) {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
    void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
    void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }
}

public class UIWidget : MonoBehaviour {
    public int width = 100;
    public int height = 100;
    public float alpha = 1f;
    public Transform cachedTransform { get { return transform; } }

    /// <summary>Active, and overlapping the clip area of the panel above it, if that panel clips.</summary>
    public bool isVisible {
        get {
            if (!gameObject.activeInHierarchy) return false;
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (panel == null || !panel.clipping) return true;
            Vector3 p = transform.position - panel.transform.position;
            Vector2 c = panel.clipOffset;
            return Math.Abs(p.x - c.x) < (width + panel.width) / 2f && Math.Abs(p.y - c.y) < (height + panel.height) / 2f;
        }
    }
}

public class UILabel : UIWidget {
    public enum Effect { None, Shadow, Outline, Outline8 }
    string mText = "";
    public int defaultFontSize = 20;
    public int spacingX = 0;
    public int spacingY = 0;

    public string text {
        get { return mText; }
        set {
            if (value == mText) return;
            mText = value ?? "";
            if (gameObject.activeInHierarchy) OnEnable();
        }
    }

    /// <summary>The host's screen: a label shows its text when it changes or comes into view.</summary>
    void OnEnable() {
        if (mText.Length > 0) Console.WriteLine("[Screen] " + name + ": " + mText);
    }

    /// <summary>Sets the text measurer up from this label.</summary>
    public void UpdateNGUIText() {
        NGUIText.finalSize = defaultFontSize;
        NGUIText.spacingX = spacingX;
        NGUIText.spacingY = spacingY;
    }
}

public class UISprite : UIWidget {
    public string spriteName;
}

public class UISlider : MonoBehaviour {
    public float value;
}

public class UIButtonColor : MonoBehaviour {
    public enum State { Normal, Hover, Pressed, Disabled }
}

public class UIButton : UIButtonColor {
}

public class UIToggle : MonoBehaviour {
    public bool value;
}

public class UIRoot : MonoBehaviour {
    public bool fitWidth;
    public bool fitHeight = true;
    public int manualWidth = 1136;
    public int manualHeight = 640;
}

/// <summary>Clips its children to a rectangle of width by height around clipOffset when clipping is on.</summary>
public class UIPanel : MonoBehaviour {
    public bool clipping;
    public Vector2 clipOffset;
    public float width = 0;
    public float height = 0;
}

public class UIScrollView : MonoBehaviour {
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public delegate void OnDragNotification();
    public Movement movement = Movement.Horizontal;
    public OnDragNotification onStoppedMoving;

    /// <summary>Nothing is drawn, so there is no content bound to restore.</summary>
    public void ResetPosition() { }
    public void UpdatePosition() { }
}

/// <summary>Lays its children out itemSize apart, down or across, and fills each through UpdateItem.</summary>
public class UIWrapContent : MonoBehaviour {
    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex = 0;
    public int maxIndex = 0;

    static bool Horizontal(UIPanel panel) {
        UIScrollView scroll = panel == null ? null : panel.GetComponent<UIScrollView>();
        return scroll != null && scroll.movement == UIScrollView.Movement.Horizontal;
    }

    protected virtual void Start() {
        bool horizontal = Horizontal(NGUITools.FindInParents<UIPanel>(gameObject));
        for (int i = 0; i < transform.childCount; i++) {
            Transform t = transform.GetChild(i);
            t.localPosition = horizontal ? new Vector3(i * itemSize, 0, 0) : new Vector3(0, -i * itemSize, 0);
            UpdateItem(t, i);
        }
    }

    Vector2 lastClipOffset;

    /// <summary>
    /// When the panel's clip area has moved, each row more than half the rows' span from its centre
    /// moves to the other end, if its new index is within minIndex..maxIndex (when they differ), and
    /// is filled through UpdateItem.
    /// </summary>
    void Update() {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || panel.clipOffset == lastClipOffset) return;
        lastClipOffset = panel.clipOffset;
        bool horizontal = Horizontal(panel);
        float span = itemSize * transform.childCount;
        for (int i = 0; i < transform.childCount; i++) {
            Transform t = transform.GetChild(i);
            Vector3 p = t.position - panel.transform.position;
            float distance = horizontal ? p.x - panel.clipOffset.x : p.y - panel.clipOffset.y;
            if (Math.Abs(distance) <= span / 2f) continue;
            Vector3 moved = t.localPosition - (horizontal ? new Vector3(span, 0, 0) : new Vector3(0, span, 0)) * Math.Sign(distance);
            int index = Mathf.RoundToInt((horizontal ? moved.x : moved.y) / itemSize);
            if (minIndex != maxIndex && (index < minIndex || index > maxIndex)) continue;
            t.localPosition = moved;
            UpdateItem(t, index);
        }
    }

    protected virtual void UpdateItem(Transform item, int index) { }
}

/// <summary>Moves its widget's alpha from from to to over duration seconds.</summary>
public class TweenAlpha : MonoBehaviour {
    public float from = 1f;
    public float to = 1f;
    public float duration = 1f;
    public float value;
    float factor;

    void Update() {
        factor = Math.Min(1f, factor + Time.deltaTime / duration);
        value = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
    }
}

public static class NGUITools {
    public static GameObject AddChild(GameObject parent, GameObject prefab) {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent) {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}

/// <summary>Measures text as finalSize + spacingX per character and finalSize + spacingY per line.</summary>
public static class NGUIText {
    public static int finalSize = 20;
    public static int spacingX = 0;
    public static int spacingY = 0;

    public static Vector2 CalculatePrintedSize(string text) {
        string[] lines = (text ?? "").Split('\n');
        int longest = 0;
        foreach (string line in lines) longest = Math.Max(longest, line.Length);
        return new Vector2(longest * (finalSize + spacingX), lines.Length * finalSize + (lines.Length - 1) * spacingY);
    }
}
