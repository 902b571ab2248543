// Part of the stand-ins: a hidden object kept across loads that runs queued actions when their frame
// comes; the Photon and Google Mobile Ads stand-ins answer through one each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class FrameQueue : MonoBehaviour
    {
        sealed class Entry { public int frame; public Action action; }

        readonly List<Entry> queue = new List<Entry>();

        internal static FrameQueue Create(string name)
        {
            var go = new GameObject(name);
            DontDestroyOnLoad(go);
            return go.AddComponent<FrameQueue>();
        }

        /// <summary>Runs the action after the given frames (at least the next one).</summary>
        internal void Later(int frames, Action action) =>
            queue.Add(new Entry { frame = Time.frameCount + Math.Max(1, frames), action = action });

        internal void Clear() => queue.Clear();

        void Update()
        {
            foreach (Entry entry in queue.ToArray())
            {
                if (entry.frame > Time.frameCount || !queue.Contains(entry)) continue;
                queue.Remove(entry);
                entry.action();
            }
        }
    }
}
