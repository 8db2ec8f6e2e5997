// Stand-in for the iTween tweening library: a small working tween that moves its target's rotation or scale
// over the given time, frame by frame, and leaves it as it was.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutBack
    }

    string _kind;
    Vector3 _amount;
    float _time;
    float _delay;
    float _elapsed;
    Quaternion _rotation;
    Vector3 _scale;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// "amount" is in whole turns; "time", or else "speed" in degrees a second, sets the length.
    /// </summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 amount = args["amount"] is Vector3 turns ? turns * 360f : Vector3.zero;
        float time = args["time"] != null ? Convert.ToSingle(args["time"]) : amount.magnitude / Convert.ToSingle(args["speed"] ?? 360f);
        Launch(target, "rotate", amount, time, 0f);
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, "shake", amount, time, 0f);
    }

    internal static void Launch(GameObject target, string kind, Vector3 amount, float time, float delay)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._amount = amount;
        tween._time = time;
        tween._delay = delay;
        tween._rotation = target.transform.localRotation;
        tween._scale = target.transform.localScale;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < _delay) return;
        float t = _time > 0f ? Math.Min(1f, (_elapsed - _delay) / _time) : 1f;
        if (_kind == "rotate")
            transform.localRotation = _rotation * Quaternion.Euler(_amount * t);
        else if (_kind == "shake")
            transform.localRotation = _rotation * Quaternion.Euler(_amount * ((1f - t) * UnityEngine.Random.Range(-1f, 1f)));
        else
            transform.localScale = _scale + _amount * ((1f - t) * (float)Math.Sin(t * Math.PI * 4));
        if (t < 1f) return;
        transform.localRotation = _rotation;
        transform.localScale = _scale;
        Destroy(this);
    }
}

public static class iTweenExtensions
{
    public static void PunchScale(this GameObject target, Vector3 amount, float time, float delay)
    {
        iTween.Launch(target, "punch", amount, time, delay);
    }
}
