// Stand-in for the LeanTween plug-in: move along a cubic Bezier path with an ease, then call onComplete once.
// A hidden runner behaviour moves each tween every frame; only the members that this project calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInQuad
}

public class LTBezierPath
{
    internal readonly Vector3[] pts;

    public LTBezierPath(Vector3[] pts) => this.pts = pts;

    internal Vector3 Point(float t)
    {
        float u = 1 - t;
        // Only the first four points are used, as a single cubic curve. LeanTween's LTBezierPath
        // also takes longer arrays as chained curves.
        return pts[0] * (u * u * u) + pts[1] * (3 * u * u * t) + pts[2] * (3 * u * t * t) + pts[3] * (t * t * t);
    }
}

public class LTDescr
{
    internal GameObject target;
    internal LTBezierPath path;
    internal float time, passed;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType type)
    {
        ease = type;
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, LTBezierPath path, float time)
    {
        if (runner == null || runner.destroyed || !runner.gameObject.InScene)
        {
            runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        var tween = new LTDescr { target = gameObject, path = path, time = time };
        runner.tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.passed = Math.Min(tween.passed + Time.deltaTime, tween.time);
            float t = tween.passed / tween.time;
            tween.target.transform.position = tween.path.Point(tween.ease == LeanTweenType.easeInQuad ? t * t : t);
            if (tween.passed >= tween.time)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
