using System;
using System.Collections;
using System.Linq;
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

    /// <summary>Fills the scripts' unset serialized fields as the scene's inspector would: a
    /// GameObject field gets a child of that name (inactive unless named in <paramref name="active"/>,
    /// carrying the TweenScale the menus rewind, and a UIButton or UISprite when its name says so), a widget, tween, audio source, particle system or
    /// transform field a child with that component, a clip or texture a blank placeholder, a field
    /// of a script type the script of that type in the scene. Arrays are made with the length
    /// <paramref name="sizes"/> gives ("Type.field" or "field"), else empty; their empty slots are filled too.
    /// Fields of the same name and type in several scripts share one object, as one screen is
    /// dragged into every script that opens it.</summary>
    public static void Fill(System.Collections.Generic.IDictionary<string, int> sizes = null, string[] active = null, string[] skip = null) =>
        Fill(Engine.Objects().ToArray(), sizes, active, skip);

    /// <summary>The same for a prefab's tree (call it inside the prefab's builder).</summary>
    public static void Fill(GameObject root, System.Collections.Generic.IDictionary<string, int> sizes = null, string[] active = null, string[] skip = null) =>
        Fill(root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray(), sizes, active, skip);

    /// <summary>Fields named in <paramref name="skip"/> ("Type.field" or "field") stay unset, as
    /// those the scripts fill themselves at run time.</summary>
    static void Fill(GameObject[] objects, System.Collections.Generic.IDictionary<string, int> sizes, string[] active, string[] skip)
    {
        active = active ?? new string[0];
        var made = new System.Collections.Generic.Dictionary<(Type, string), object>();
        skip = skip ?? new string[0];
        var scripts = new System.Collections.Generic.List<Component>();
        foreach (GameObject go in objects)
            foreach (Component c in go.GetComponents<Component>())
                if (c.GetType().Assembly == typeof(SoundController).Assembly) scripts.Add(c);
        foreach (Component c in scripts)
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector))
                    || skip.Contains(f.Name) || skip.Contains(c.GetType().Name + "." + f.Name)) continue;
                Type type = f.FieldType;
                // Unity never leaves a serialized array, list or string null: unsized ones are empty.
                if (type.IsArray && f.GetValue(c) == null)
                    f.SetValue(c, Array.CreateInstance(type.GetElementType(), Size(sizes, c, f) ?? 0));
                if (type == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(type));
                if (type.IsArray && f.GetValue(c) is Array array)
                {
                    for (int i = 0; i < array.Length; i++)
                        if (IsUnset(array.GetValue(i)))
                            array.SetValue(Make(type.GetElementType(), f.Name + i, c, Array.IndexOf(active, f.Name) >= 0, scripts), i);
                }
                else if (IsUnset(f.GetValue(c)))
                {
                    if (!made.TryGetValue((type, f.Name), out object value))
                        made[(type, f.Name)] = value = Make(type, f.Name, c, Array.IndexOf(active, f.Name) >= 0, scripts);
                    if (value != null) f.SetValue(c, value);
                }
            }
    }

    static bool IsUnset(object v) => v == null || (v is UnityEngine.Object o && !o);

    static int? Size(System.Collections.Generic.IDictionary<string, int> sizes, Component c, FieldInfo f) =>
        sizes != null && (sizes.TryGetValue(c.GetType().Name + "." + f.Name, out int n) || sizes.TryGetValue(f.Name, out n)) ? n : (int?)null;

    static object Make(Type type, string name, Component owner, bool active, System.Collections.Generic.List<Component> scripts)
    {
        if (type == typeof(AudioClip)) return new AudioClip(name);
        if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
        if (type == typeof(Material)) return new Material { name = name };
        if (type == typeof(GameObject))
        {
            GameObject go = Screen(name, owner.transform, active);
            if (name.IndexOf("button", StringComparison.OrdinalIgnoreCase) >= 0) Add<UIButton>(go);
            if (name.IndexOf("sprite", StringComparison.OrdinalIgnoreCase) >= 0) Add<UISprite>(go);
            return go;
        }
        if (type == typeof(Transform)) return Make(name, owner.transform).transform;
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
        if (type.Assembly == typeof(SoundController).Assembly)
            return scripts.FirstOrDefault(type.IsInstanceOfType);
        Component made = Make(name, owner.transform).AddComponent(type);
        if (made is Behaviour b && made is UITweener) b.enabled = false;
        return made;
    }

    public static AudioSource Source(Transform parent, string name, AudioClip clip = null) =>
        Child<AudioSource>(parent, name, s => s.clip = clip);
}
