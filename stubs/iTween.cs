// Stand-in for iTween, a tweening library: Hash builds the arguments, MoveTo and ScaleTo tween a
// GameObject's position ("position", "isLocal") or local scale ("scale") over "time" seconds,
// over the frames that the host runs. Written from the scripts' calls; not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = args["isLocal"] is bool b && b;
        Transform t = target.transform;
        Vector3 start = isLocal ? t.localPosition : t.position, end = (Vector3)args["position"];
        Run(target, args, k =>
        {
            if (isLocal) t.localPosition = Vector3.Lerp(start, end, k);
            else t.position = Vector3.Lerp(start, end, k);
        });
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 start = t.localScale, end = (Vector3)args["scale"];
        Run(target, args, k => t.localScale = Vector3.Lerp(start, end, k));
    }

    static void Run(GameObject target, Hashtable args, Action<float> apply)
    {
        float time = args["time"] is float f ? f : 1f, elapsed = 0f;
        Engine.AddTween(target, dt =>
        {
            elapsed += dt;
            float k = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
            apply(k);
            return k >= 1f;
        });
    }
}
