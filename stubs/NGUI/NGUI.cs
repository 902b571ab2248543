// Stand-in for NGUI, the UI toolkit the scenes are built with: widgets keep what is set on them
// (there is no renderer), buttons, toggles, sliders and inputs hold their state and fire their
// onClick/onChange lists, grids line up their children, and tweens play over their
// duration while enabled and call their onFinished list when they end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    readonly Action callback;
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        callback = () => target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
    }
    public void Execute() => callback?.Invoke();

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIWidget : MonoBehaviour
{
    public int depth;
    public Color color = Color.white;
    public float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get => mText; set => mText = value ?? ""; }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>A tap on the button (NGUI sends OnClick): runs onClick while the button is enabled.</summary>
    public void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour
{
    [SerializeField] bool mValue;
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>Setting the value fires onChange; turning on a toggle of a group turns its group's others off.</summary>
    public bool value
    {
        get => mValue;
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (UIToggle t in FindObjectsOfType<UIToggle>())
                    if (t != this && t.group == group) t.value = false;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public string value
    {
        get => mValue;
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
            EventDelegate.Execute(onChange);
        }
    }
    public bool isSelected;
    public void RemoveFocus() { isSelected = false; }
}

/// <summary>Lines up its active children in rows of cellHeight (or columns of cellWidth).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Vertical;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool hideInactive = true;

    public List<Transform> GetChildList()
    {
        IEnumerable<Transform> list = Enumerable.Range(0, transform.childCount).Select(transform.GetChild);
        if (hideInactive) list = list.Where(t => t.gameObject.activeSelf);
        return list.ToList();
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
            list[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(i * cellWidth, 0, 0) : new Vector3(0, -i * cellHeight, 0);
    }
}

/// <summary>The base of NGUI's tweens: while enabled the factor runs from 0 to 1 over duration
/// (unscaled time) after delay; at the end the tween disables itself and calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    float started = -1f;

    void OnEnable() { started = -1f; }

    void Update()
    {
        float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (started < 0) started = now;
        if (now < started + delay) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        factor += duration > 0 ? dt / duration : 1f;
        bool finished = factor >= 1f;
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        started = -1f;
        Sample(factor);
    }
    public void Sample(float f) => OnUpdate(f);
    protected abstract void OnUpdate(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f) => value = Vector3.Lerp(from, to, f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void OnUpdate(float f) => value = Vector3.Lerp(from, to, f);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }
    protected override void OnUpdate(float f) => value = Mathf.Lerp(from, to, f);
}

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Transform child = t.GetChild(i);
            child.SetParent(null);
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }
}
