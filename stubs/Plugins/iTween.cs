// Stand-in for the iTween plug-in (not its code): a tween is a component that moves, scales or
// turns its object over "time" seconds of game time, then sends "oncomplete" to its target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutSine, easeOutBack }

    enum Kind { Move, Scale, Rotate }

    Kind kind;
    Vector3 from, to;
    Quaternion fromRotation, toRotation;
    float time, elapsed;
    EaseType ease;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd last argument is dropped here, whereas iTween itself logs an error and returns
        // null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Keys are read without regard to case.
    static object Get(Hashtable args, string key)
    {
        foreach (DictionaryEntry e in args)
            if (string.Equals((string)e.Key, key, System.StringComparison.OrdinalIgnoreCase)) return e.Value;
        return null;
    }

    static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = Get(args, "time") == null ? 1 : System.Convert.ToSingle(Get(args, "time"));
        // Without an easetype this stub eases linearly, while iTween defaults to easeOutExpo.
        tween.ease = Get(args, "easetype") == null ? EaseType.linear : (EaseType)Get(args, "easetype");
        tween.oncomplete = (string)Get(args, "oncomplete");
        tween.oncompletetarget = (GameObject)Get(args, "oncompletetarget") ?? target;
        return tween;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Move, args);
        tween.from = target.transform.position;
        tween.to = (Vector3)Get(args, "position");
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Scale, args);
        tween.from = target.transform.localScale;
        tween.to = (Vector3)Get(args, "scale");
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        iTween tween = Launch(target, Kind.Rotate, Hash("time", time));
        tween.fromRotation = target.transform.rotation;
        tween.toRotation = Quaternion.Euler(rotation);
    }

    // The point that fraction of the way along the control points, by length.
    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        // Points are joined by straight segments here, whereas iTween interpolates a curve through
        // them.
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1].position, path[i].position);
        float left = Mathf.Clamp01(percent) * total;
        for (int i = 1; i < path.Length; i++)
        {
            float part = Vector3.Distance(path[i - 1].position, path[i].position);
            if (left <= part && part > 0) return Vector3.LerpUnclamped(path[i - 1].position, path[i].position, left / part);
            left -= part;
        }
        return path[path.Length - 1].position;
    }

    // Editor gizmos: nothing is drawn here.
    public static void DrawPath(Transform[] path, Color color) { }

    float Eased(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI / 2);
            case EaseType.easeOutBack:
                const float overshoot = 1.70158f;
                return 1 + (overshoot + 1) * (t - 1) * (t - 1) * (t - 1) + overshoot * (t - 1) * (t - 1);
            default:
                return t;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time), v = Eased(t);
        if (kind == Kind.Move) transform.position = Vector3.LerpUnclamped(from, to, v);
        if (kind == Kind.Scale) transform.localScale = Vector3.LerpUnclamped(from, to, v);
        if (kind == Kind.Rotate) transform.rotation = Quaternion.Lerp(fromRotation, toRotation, v);
        if (t < 1) return;
        Destroy(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
    }
}
