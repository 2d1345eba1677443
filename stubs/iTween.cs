// Stand-in for the iTween tweening library: MoveTo, RotateTo and ValueTo run over the frames in scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind
    {
        Move,
        Rotate,
        Value,
    }

    const float Epsilon = 0.0001f;

    Kind kind;
    Hashtable args;
    float time = 1f;
    float delay;
    bool easeOutQuad;
    bool isLocal;
    bool started;
    bool stopped;
    float elapsed;
    Vector3 fromVector;
    Vector3 toVector;
    float fromValue;
    float toValue;
    string onUpdate;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, args);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    // Stops and removes every tween on the object.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponentsInChildren<iTween>())
        {
            if (tween.gameObject != target) continue;
            tween.stopped = true;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = clean;
        if (clean.ContainsKey("time")) tween.time = Convert.ToSingle(clean["time"]);
        if (clean.ContainsKey("delay")) tween.delay = Convert.ToSingle(clean["delay"]);
        // Only the string "easeOutQuad" is recognised, and any other ease type, or none, runs
        // linearly. iTween instead applies its other curves and, when none is given, its default
        // ease.
        tween.easeOutQuad = clean.ContainsKey("easetype") && clean["easetype"].ToString() == "easeOutQuad";
        tween.isLocal = clean.ContainsKey("islocal") && Convert.ToBoolean(clean["islocal"]);
        // Keys such as oncomplete, looptype and speed are ignored by this stub, unlike iTween,
        // which calls oncomplete when a tween ends and honours loops and speed.
        tween.onUpdate = clean.ContainsKey("onupdate") ? clean["onupdate"].ToString() : null;
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay - Epsilon) return;
        if (!started)
        {
            started = true;
            Begin();
        }
        float t = time > 0f ? (elapsed - delay) / time : 1f;
        bool done = t >= 1f - Epsilon;
        if (done) t = 1f;
        if (t < 0f) t = 0f;
        Apply(easeOutQuad ? 1f - (1f - t) * (1f - t) : t);
        if (done)
        {
            stopped = true;
            Destroy(this);
        }
    }

    // The start values are taken when the tween begins, after its delay.
    void Begin()
    {
        if (kind == Kind.Value)
        {
            // Only float from and to values are read here, whereas iTween's ValueTo also tweens
            // vectors, colors and rects.
            fromValue = args.ContainsKey("from") ? Convert.ToSingle(args["from"]) : 0f;
            toValue = args.ContainsKey("to") ? Convert.ToSingle(args["to"]) : 0f;
            return;
        }
        if (kind == Kind.Move)
        {
            fromVector = isLocal ? transform.localPosition : transform.position;
            toVector = args.ContainsKey("position") ? (Vector3)args["position"] : fromVector;
        }
        else
        {
            fromVector = isLocal ? transform.localEulerAngles : transform.eulerAngles;
            toVector = fromVector;
        }
        if (args.ContainsKey("x")) toVector.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) toVector.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) toVector.z = Convert.ToSingle(args["z"]);
        if (kind == Kind.Rotate)
        {
            // Rotations take the short way round.
            toVector = new Vector3(fromVector.x + DeltaAngle(fromVector.x, toVector.x),
                fromVector.y + DeltaAngle(fromVector.y, toVector.y),
                fromVector.z + DeltaAngle(fromVector.z, toVector.z));
        }
    }

    void Apply(float t)
    {
        if (kind == Kind.Value)
        {
            if (onUpdate != null) gameObject.SendMessage(onUpdate, t >= 1f ? toValue : fromValue + (toValue - fromValue) * t);
            return;
        }
        Vector3 value = t >= 1f ? toVector : new Vector3(fromVector.x + (toVector.x - fromVector.x) * t,
            fromVector.y + (toVector.y - fromVector.y) * t,
            fromVector.z + (toVector.z - fromVector.z) * t);
        if (kind == Kind.Move)
        {
            if (isLocal) transform.localPosition = value;
            else transform.position = value;
        }
        else
        {
            if (isLocal) transform.localEulerAngles = value;
            else transform.eulerAngles = value;
        }
    }

    static float DeltaAngle(float from, float to)
    {
        float delta = (to - from) % 360f;
        if (delta > 180f) delta -= 360f;
        if (delta < -180f) delta += 360f;
        return delta;
    }
}
