// Stand-in for the iTween tween library: the ease types the scripts name, Stop(GameObject), and a small
// tween runner of its own that Utilities.Transitions.Transition drives. Written from the callers; not
// iTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeInExpo,
        easeInOutQuad,
        easeInOutExpo
    }

    class Tween
    {
        public GameObject target;
        public float time;
        public float delay;
        public EaseType ease;
        public bool ignoreTimeScale;
        public Action<float> step;
        public Action complete;
        public float elapsed;
    }

    static readonly List<Tween> tweens = new List<Tween>();
    const float Tolerance = 1e-5f;

    /// <summary>
    /// Starts a tween bound to target. From the next Tick on, once delay seconds have passed, step gets
    /// the eased progress (0..1) each frame for time seconds; at the end step gets 1 and complete runs
    /// once. The clock is Time.deltaTime, or Time.unscaledDeltaTime when ignoreTimeScale is set.
    /// </summary>
    public static void Run(GameObject target, float time, float delay, EaseType ease, bool ignoreTimeScale,
        Action<float> step, Action complete)
    {
        tweens.Add(new Tween
        {
            target = target,
            time = time,
            delay = delay,
            ease = ease,
            ignoreTimeScale = ignoreTimeScale,
            step = step,
            complete = complete
        });
    }

    /// <summary>Stops every tween bound to target; their completions do not run.</summary>
    public static void Stop(GameObject target)
    {
        tweens.RemoveAll(t => ReferenceEquals(t.target, target));
    }

    /// <summary>Drops every tween (engine reset).</summary>
    public static void Clear()
    {
        tweens.Clear();
    }

    /// <summary>
    /// Advances every tween by one frame. Called by the engine's frame loop once a frame, after Update
    /// and before LateUpdate. Tweens started during this call first move on the next call; tweens
    /// stopped during it do not move again. A tween whose target was destroyed is dropped silently; an
    /// exception from step or complete is logged (EngineHost.LogException) and drops that tween.
    /// </summary>
    public static void Tick()
    {
        Tween[] running = tweens.ToArray();
        foreach (Tween tween in running)
        {
            if (!tweens.Contains(tween))
            {
                continue;
            }
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            // The tolerance keeps frame-step sums (0.02 * 5 = 0.0999...) from costing an extra frame.
            float into = tween.elapsed - tween.delay;
            if (into < -Tolerance)
            {
                continue;
            }
            bool finished = into >= tween.time - Tolerance;
            float progress = finished ? 1f : Mathf.Clamp(into / tween.time, 0f, 1f);
            if (finished)
            {
                tweens.Remove(tween);
            }
            try
            {
                if (tween.step != null)
                {
                    tween.step(Ease(tween.ease, progress));
                }
                if (finished && tween.complete != null)
                {
                    tween.complete();
                }
            }
            catch (Exception e)
            {
                // Logged as the engine logs a script's exception; the tween is dropped, the frame goes on.
                tweens.Remove(tween);
                EngineHost.LogException(e);
            }
        }
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case EaseType.easeInOutExpo:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
            default:
                return t;
        }
    }
}
