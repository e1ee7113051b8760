// Small working replacement of DOTween, not its code: tweens that advance once a frame by
// Time.deltaTime, with the calls the game makes. A tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InOutCubic }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { CatmullRom }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, relative, started, playing = true;
        internal UnityEngine.Object target;

        internal float fullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal virtual bool alive => target;
        internal virtual void Startup() { }
        internal abstract void Apply(float eased);

        // Puts the tween where it stands that many seconds in, loops included
        internal void Goto(float time)
        {
            if (!started) { started = true; Startup(); }
            int loop = duration > 0 ? (int)(time / duration) : 0;
            float t = duration > 0 ? time / duration - loop : 1;
            if (time >= fullDuration) { loop = loops - 1; t = 1; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Apply(ease switch
            {
                Ease.Linear => t,
                Ease.InQuad => t * t,
                Ease.OutQuad => t * (2 - t),
                Ease.InOutQuad => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t),
                _ => t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t),
            });
        }

        public void Restart()
        {
            elapsed = 0;
            playing = true;
            Goto(0);
        }
    }

    public abstract class Tweener : Tween
    {
        public virtual Tweener ChangeEndValue(object newEndValue, bool snapStartValue) => this;
    }

    public class TweenerCore<T> : Tweener
    {
        internal T start, end;
        internal Func<T> get;
        internal Action<T> set;
        internal Func<T, T, float, T> lerp;
        internal Func<T, T, T> add;

        internal override void Startup()
        {
            start = get();
            if (relative) end = add(start, end);
        }

        internal override void Apply(float eased) => set(lerp(start, end, eased));

        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            end = (T)newEndValue;
            if (snapStartValue) { start = get(); started = true; }
            return this;
        }
    }

    // A Catmull-Rom path from where the target stands through the waypoints
    public class PathTweener : Tweener
    {
        internal Vector3[] waypoints;
        List<Vector3> p;
        bool closed;
        float lookAhead;

        Transform t => (Transform)target;

        public PathTweener SetOptions(bool closePath) { closed = closePath; return this; }

        // Turns the target toward the point just ahead on the path
        public PathTweener SetLookAt(float lookAhead) { this.lookAhead = lookAhead; return this; }

        internal override void Startup()
        {
            p = new List<Vector3> { t.position };
            p.AddRange(waypoints);
            if (closed) p.Add(t.position);
        }

        internal override void Apply(float eased)
        {
            t.position = At(eased);
            if (lookAhead <= 0) return;
            var d = At(closed ? (eased + lookAhead) % 1 : Math.Min(eased + lookAhead, 1)) - t.position;
            if (d.sqrMagnitude > 0)
                t.eulerAngles = new Vector3(-Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)), Mathf.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg;
        }

        Vector3 At(float e)
        {
            int n = p.Count - 1, s = Math.Min((int)(e * n), n - 1);
            float u = e * n - s;
            Vector3 a = P(s - 1), b = p[s], c = p[s + 1], d = P(s + 2);
            return (b * 2 + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (b * 3 - a - c * 3 + d) * (u * u * u)) * 0.5f;
        }

        Vector3 P(int i) => i < 0 ? p[closed ? p.Count - 2 : 0] : i >= p.Count ? p[closed ? 1 : p.Count - 1] : p[i];
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() => ease = Ease.Linear;

        internal override bool alive => items.TrueForAll(i => i.tween.alive);

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.fullDuration);
            return this;
        }

        internal override void Apply(float eased)
        {
            float time = eased * duration;
            foreach (var (at, tween) in items)
                if (tween.started || time >= at) tween.Goto(Mathf.Clamp(time - at, 0, tween.fullDuration));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.alive) { tweens.Remove(t); continue; }
                if (!t.playing) continue;
                t.elapsed += deltaTime;
                t.Goto(t.elapsed);
                if (t.elapsed < t.fullDuration) continue;
                t.playing = false;
                if (t.autoKill) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration) =>
            Make(t, endValue, duration, () => t.position, v => t.position = v, Vector3.Lerp, (a, b) => a + b);

        public static TweenerCore<float> DOMoveX(this Transform t, float endValue, float duration) =>
            Make(t, endValue, duration, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), Mathf.Lerp, (a, b) => a + b);

        public static TweenerCore<Vector3> DORotate(this Transform t, Vector3 endValue, float duration) =>
            Make(t, endValue, duration, () => t.eulerAngles, v => t.eulerAngles = v, Vector3.Lerp, (a, b) => a + b);

        public static PathTweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType) =>
            DOTween.Add(new PathTweener { target = t, waypoints = path, duration = duration });

        public static TweenerCore<Color> DOColor(this Material m, Color endValue, float duration) =>
            Make(m, endValue, duration, () => m.color, c => m.color = c, Color.Lerp, (a, b) => a + b);

        static TweenerCore<T> Make<T>(UnityEngine.Object target, T end, float duration, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, Func<T, T, T> add) =>
            DOTween.Add(new TweenerCore<T> { target = target, end = end, duration = duration, get = get, set = set, lerp = lerp, add = add });
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
    }
}
