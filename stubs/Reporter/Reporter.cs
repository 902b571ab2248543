// Stand-in for the in-game log viewer ("Reporter"): it keeps the Debug lines logged while it
// lives and, when shown, draws them with the immediate-mode GUI in OnGUIDraw.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public bool show = true;
    public int maxLines = 20;
    readonly List<string> lines = new List<string>();
    int read;

    void Awake() { read = Engine.Log.Count; }

    void Update() => Collect();

    void Collect()
    {
        if (read > Engine.Log.Count) read = 0;
        for (; read < Engine.Log.Count; read++)
            if (!Engine.Log[read].StartsWith("[sound]")) lines.Add(Engine.Log[read]);
    }

    public void OnGUIDraw()
    {
        if (!show) return;
        Collect();
        GUI.Label(new Rect(0, 0, Screen.width, 20), "Log (" + lines.Count + ")");
        int first = Mathf.Max(0, lines.Count - maxLines);
        for (int i = first; i < lines.Count; i++) GUI.Label(new Rect(0, 20 * (i - first + 1), Screen.width, 20), lines[i]);
    }
}
