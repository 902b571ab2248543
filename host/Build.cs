using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>Helpers that build objects in code as a scene file would lay them out.</summary>
public static class Build
{
    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = Make(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
    {
        T c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    /// <summary>A child object carrying one component, e.g. a label.</summary>
    public static T Child<T>(Transform parent, string name, Action<T> init = null) where T : Component =>
        Add(Make(name, parent), init);

    public static UILabel Label(Transform parent, string name, string text = "") => Child<UILabel>(parent, name, l => l.text = text);

    /// <summary>A screen that opens and closes with a TweenScale, as the menus rewind it.</summary>
    public static GameObject Screen(string name, Transform parent, bool active = false)
    {
        GameObject go = Make(name, parent);
        Add<TweenScale>(go, t => { t.from = Vector3.zero; t.to = Vector3.one; t.duration = 0.3f; t.enabled = false; });
        go.SetActive(active);
        return go;
    }

    /// <summary>Fills the unset AudioClip fields (and the empty slots of clip arrays) with blank
    /// placeholder clips named after their field, as the scene's audio assets would.</summary>
    public static void Clips(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null)
                f.SetValue(c, new AudioClip(f.Name));
            else if (f.FieldType == typeof(AudioClip[]))
            {
                var clips = (AudioClip[])f.GetValue(c);
                if (clips == null || clips.Length == 0) clips = new AudioClip[3];
                for (int i = 0; i < clips.Length; i++) if (clips[i] == null) clips[i] = new AudioClip(f.Name + i);
                f.SetValue(c, clips);
            }
        }
    }

    public static AudioSource Source(Transform parent, string name, AudioClip clip = null) =>
        Child<AudioSource>(parent, name, s => s.clip = clip);
}
