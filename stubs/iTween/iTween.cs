// Stand-in for the iTween tweening library: own code, a small working replacement with only the calls
// the game makes. Each call adds a tween component to the object that changes it frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInSine, easeOutBounce }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Rotate, Scale, Color, Shake, Punch }

    Kind kind;
    Vector3 from, to, amount;
    Color colorFrom, colorTo;
    float time = 1, delay, elapsed;
    EaseType? ease;
    LoopType loop;
    bool isLocal, begun, forward = true;
    Renderer target;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, Kind.Rotate, args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);
    public static void ColorTo(GameObject target, Hashtable args) => Launch(target, Kind.Color, args);
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, Kind.Shake, args);
    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, Kind.Punch, args);

    /// <summary>Puts the object at the given position at once and moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, Kind.Move, args);
        t.begun = true;
        t.from = (Vector3)args["position"];
        t.to = t.Position;
        t.Position = t.from;
    }

    /// <summary>
    /// Only the keys time, delay, easetype, looptype, islocal, position, rotation, scale, amount
    /// and color are read, and any others are ignored. So callbacks such as oncomplete never fire
    /// here, unlike in iTween.
    /// </summary>
    static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        foreach (Component c in target.components.ToArray())
            if (c is iTween old && old.enabled && old.kind == kind) old.Stop();
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
        // With no easetype the stub's motion is linear, whereas iTween's own default ease is
        // easeOutExpo.
        t.ease = args["easetype"] as EaseType?;
        t.loop = args["looptype"] as LoopType? ?? LoopType.none;
        t.isLocal = args["islocal"] as bool? ?? false;
        t.to = (args["position"] ?? args["rotation"] ?? args["scale"]) as Vector3? ?? Vector3.zero;
        t.amount = args["amount"] as Vector3? ?? Vector3.zero;
        t.colorTo = args["color"] as Color? ?? Color.white;
        return t;
    }

    Vector3 Position
    {
        get => isLocal ? transform.localPosition : transform.position;
        set { if (isLocal) transform.localPosition = value; else transform.position = value; }
    }

    void Begin()
    {
        begun = true;
        switch (kind)
        {
            case Kind.Move: from = Position; break;
            case Kind.Rotate: from = transform.rotation.eulerAngles; break;
            case Kind.Scale: from = transform.localScale; break;
            case Kind.Shake: from = transform.position; break;
            case Kind.Punch: from = transform.localScale; break;
            case Kind.Color:
                target = GetComponent<Renderer>();
                if (target != null) colorFrom = target.material.color;
                break;
        }
    }

    float Eased(float p)
    {
        switch (ease)
        {
            case EaseType.easeInSine: return 1 - (float)Math.Cos(p * Math.PI / 2);
            case EaseType.easeOutBounce:
                if (p < 1 / 2.75f) return 7.5625f * p * p;
                if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            default: return p;
        }
    }

    void Apply(float p)
    {
        float e = Eased(p);
        switch (kind)
        {
            case Kind.Move: Position = from + (to - from) * e; break;
            case Kind.Rotate: transform.rotation = Quaternion.Euler(from + (Turn(to - from)) * e); break;
            case Kind.Scale: transform.localScale = from + (to - from) * e; break;
            case Kind.Color: if (target != null) target.material.color = Color.Lerp(colorFrom, colorTo, e); break;
            case Kind.Shake:
                float f = 1 - p;
                transform.position = from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * amount.x * f,
                    UnityEngine.Random.Range(-1f, 1f) * amount.y * f, UnityEngine.Random.Range(-1f, 1f) * amount.z * f);
                break;
            case Kind.Punch:
                transform.localScale = from + amount * ((float)Math.Sin(p * Math.PI * 4) * (1 - p));
                break;
        }
    }

    static Vector3 Turn(Vector3 d) => new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z));
    static float Shortest(float a) => ((a % 360) + 540) % 360 - 180;

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; return; }
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        float p = time > 0 ? Math.Min(elapsed / time, 1) : 1;
        Apply(forward ? p : 1 - p);
        if (p < 1) return;
        elapsed = 0;
        if (loop == LoopType.pingPong) forward = !forward;
        else if (loop == LoopType.none) Stop();
    }

    /// <summary>Ends the tween; a shake or punch puts the object back where it started.</summary>
    void Stop()
    {
        if (begun && kind == Kind.Shake) transform.position = from;
        if (begun && kind == Kind.Punch) transform.localScale = from;
        enabled = false;
        Destroy(this);
    }
}
