// Stand-in for NGUI, the menus' UI kit: widgets keep their text, sprite name and colour (nothing
// is drawn), a toggle notifies its onChange handlers, a grid lays out its children, and tweens
// move their values over unscaled time, so they also play while the game is paused or frozen.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool _value;

    public bool value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            _value = value;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>What a click on the toggle does.</summary>
    void OnClick() => value = !value;
}

/// <summary>Lays its children out in a column, one cell apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    /// <summary>
    /// Lays out one column only; NGUI's UIGrid also has an arrangement, a cell width and a row
    /// limit that this stub lacks.
    /// </summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform) child.localPosition = new Vector3(0f, -cellHeight * i++);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public EventDelegate.Callback onFinished;

    void Start() => Recenter();

    /// <summary>
    /// Calls onFinished at once and moves nothing, unlike NGUI, which first springs the scroll view
    /// to the nearest child.
    /// </summary>
    public void Recenter() => onFinished?.Invoke();
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback _callback;

    public EventDelegate(Callback call) => _callback = call;

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray()) d._callback?.Invoke();
    }

    public override bool Equals(object obj) => obj is EventDelegate other && Equals(other._callback, _callback);

    public override int GetHashCode() => _callback?.GetHashCode() ?? 0;
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float _factor;
    bool _forward = true;

    public void ResetToBeginning()
    {
        _factor = _forward ? 0f : 1f;
        Sample(_factor);
    }

    public void PlayForward() => Play(true);

    public void PlayReverse() => Play(false);

    void Play(bool forward)
    {
        _forward = forward;
        enabled = true;
    }

    public void SetOnFinished(EventDelegate.Callback callback)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(callback));
    }

    public void RemoveOnFinished(EventDelegate del) => onFinished.Remove(del);

    void Update()
    {
        // Plays once on unscaled time; NGUI's tweener heeds its ignoreTimeScale flag and can loop
        // or ping-pong.
        _factor += (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * (_forward ? 1f : -1f);
        bool finished = _forward ? _factor >= 1f : _factor <= 0f;
        _factor = Mathf.Clamp01(_factor);
        Sample(_factor);
        if (!finished) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1f;
    public float value;

    protected override void Sample(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.color.a = value;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    public Color value;

    protected override void Sample(float factor)
    {
        value = Color.Lerp(from, to, factor);
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = value;
    }
}
