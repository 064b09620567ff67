// Stand-in for the iTween animation plugin: MoveTo really moves the object frame by frame over the given
// time ("x" or "position", "time", "easetype" easeInOutElastic else linear), then sends "oncomplete" to
// "oncompletetarget" (the moved object by default).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutElastic }

    Hashtable args;
    Vector3 from, to;
    float elapsed;

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = target.transform.position;
        tween.to = args.Contains("position") ? (Vector3)args["position"] : new Vector3((float)args["x"], tween.from.y, tween.from.z);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float time = (float)args["time"], t = Math.Min(elapsed / time, 1);
        if (Equals(args["easetype"], EaseType.easeInOutElastic)) t = InOutElastic(t);
        transform.position = from + (to - from) * t;
        if (elapsed < time) return;
        Destroy(this);
        if (args["oncomplete"] is string message) ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage(message);
    }

    /// <summary>Springs out of the start and into the end: an exponentially damped sine on each half.</summary>
    static float InOutElastic(float t)
    {
        if (t <= 0 || t >= 1) return t;
        const double period = 0.45, shift = period / 4;
        double u = 2 * t - 1, wave = Math.Sin((u - shift) * 2 * Math.PI / period);
        return (float)(u < 0 ? -0.5 * Math.Pow(2, 10 * u) * wave : 0.5 * Math.Pow(2, -10 * u) * wave + 1);
    }
}
