// Stand-in for LeanTween: scale, colour (of a SpriteRenderer) and value tweens that advance each
// frame on scaled time and call their update and complete callbacks. A hidden object in the scene
// runs them; a tween whose object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal float time, elapsed;
    internal Action<float> apply;
    internal Action<float> onUpdate;
    Action _onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    internal bool Advance(float dt)
    {
        elapsed += dt;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        apply(t);
        if (t < 1f) return false;
        _onComplete?.Invoke();
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> _tweens = new List<LTDescr>();
    static LeanTween _runner;

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var from = gameObject.transform.localScale;
        return Add(gameObject, time, t => gameObject.transform.localScale = Vector3.Lerp(from, to, t));
    }

    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        // Only a SpriteRenderer is tinted in this stub, so an object without one throws here;
        // LeanTween.color also tints the material of other renderers.
        var renderer = gameObject.GetComponent<SpriteRenderer>();
        var from = renderer.color;
        return Add(gameObject, time, t => renderer.color = Color.Lerp(from, to, t));
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr descr = null;
        return descr = Add(gameObject, time, t => descr.onUpdate?.Invoke(Mathf.Lerp(from, to, t)));
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        if (_runner == null)
        {
            _tweens.Clear();
            _runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        var descr = new LTDescr { target = target, time = time, apply = apply };
        _tweens.Add(descr);
        return descr;
    }

    void Update()
    {
        foreach (var descr in _tweens.ToArray())
        {
            if (descr.target == null || descr.Advance(Time.deltaTime)) _tweens.Remove(descr);
        }
    }
}
