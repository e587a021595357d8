// Stand-in for the service SDKs' main-thread dispatch: the stand-in clients queue their answers here and a hidden
// MonoBehaviour runs each one on a later frame of the stand-in engine, as the real SDKs answer.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class StandInFrames
{
    static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();
    static StandInFramesRunner runner;

    internal static void Later(Action answer)
    {
        if (runner == null)
        {
            // No runner yet, or the host's reset destroyed it: what was queued belonged to the old run.
            queue.Clear();
            GameObject go = new GameObject("StandInFrames");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<StandInFramesRunner>();
        }
        queue.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
    }

    internal static void RunDue()
    {
        while (true)
        {
            int index = queue.FindIndex(item => item.Key < Time.frameCount);
            if (index < 0)
            {
                return;
            }
            Action answer = queue[index].Value;
            queue.RemoveAt(index);
            answer();
        }
    }
}

internal class StandInFramesRunner : MonoBehaviour
{
    void Update()
    {
        StandInFrames.RunDue();
    }
}
