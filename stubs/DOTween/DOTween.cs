// Replacement for DOTween (namespace DG.Tweening): only the Transform tweens the game calls
// (DOMove, DOMoveY, DOPath, DORotate, DOLocalRotate, DOKill) and the tween settings it uses.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, TopDown2D }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal bool dead;
        float duration, elapsed, lookAhead = -1;
        int loops = 1, loopsDone;
        System.Func<float, Vector3> position;   // path point at 0..1 (lets SetLookAt look ahead)
        System.Action<float> apply;
        TweenCallback onComplete;

        internal Tweener(Transform target, float duration, System.Func<float, Vector3> position, System.Action<float> apply)
        {
            this.target = target; this.duration = duration; this.position = position;
            this.apply = apply ?? (t => target.position = position(t));
            TweenRunner.Add(this);
        }

        /// <summary>
        /// The ease is ignored here, so every tween runs linearly. DOTween itself applies the
        /// chosen ease and uses OutQuad when none is set.
        /// </summary>
        public Tweener SetEase(Ease ease) { return this; }
        public Tweener SetLoops(int loops) { this.loops = loops; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener SetLookAt(float lookAhead) { this.lookAhead = lookAhead; return this; }

        // Advances by dt; a finished tween is marked dead and then calls OnComplete once.
        internal void Step(float dt)
        {
            elapsed += dt;
            if (elapsed >= duration && (loops < 0 || ++loopsDone < loops)) elapsed %= duration;
            float t = elapsed >= duration ? 1 : elapsed / duration;
            apply(t);
            if (lookAhead >= 0)
            {
                // Faces along the path: z = direction angle + 90 (the sprites face down at z 0).
                float b = System.Math.Min(t + lookAhead, 1), a = b - lookAhead;
                Vector3 d = position(b) - position(a);
                if (d.x != 0 || d.y != 0)
                {
                    Vector3 e = target.eulerAngles;
                    target.eulerAngles = new Vector3(e.x, e.y, System.MathF.Atan2(d.y, d.x) * 180 / System.MathF.PI + 90);
                }
            }
            if (t < 1) return;
            dead = true;
            if (onComplete != null) onComplete();
        }
    }

    // The hidden object whose Update drives every tween with scaled time.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            tweens.Add(tween);
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
                if (!tween.dead && tween.target != null) tween.Step(Time.deltaTime);
            tweens.RemoveAll(tween => tween.dead || tween.target == null);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            Vector3 start = t.position;
            return new Tweener(t, duration, u => Vector3.Lerp(start, end, u), null);
        }

        public static Tweener DOMoveY(this Transform t, float y, float duration)
        {
            Vector3 start = t.position;
            return t.DOMove(new Vector3(start.x, y, start.z), duration);
        }

        // From the current position through the points at constant speed (the curve is sampled
        // into short lines and walked by arc length); CatmullRom passes through every point.
        public static Tweener DOPath(this Transform t, Vector3[] points, float duration, PathType type, PathMode mode)
        {
            var p = new List<Vector3> { t.position };
            p.AddRange(points);
            var line = new List<Vector3>();
            for (int i = 0; i < p.Count - 1; i++)
            {
                if (type == PathType.Linear) { line.Add(p[i]); continue; }
                Vector3 p0 = p[System.Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[System.Math.Min(i + 2, p.Count - 1)];
                for (int j = 0; j < 10; j++)
                {
                    float s = j / 10f;
                    line.Add(0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (s * s) + (3 * p1 - p0 - 3 * p2 + p3) * (s * s * s)));
                }
            }
            line.Add(p[p.Count - 1]);
            var length = new float[line.Count];
            for (int i = 1; i < line.Count; i++) length[i] = length[i - 1] + Vector3.Distance(line[i - 1], line[i]);
            float total = length[line.Count - 1];
            return new Tweener(t, duration, u =>
            {
                float d = u * total;
                int i = 1;
                while (i < line.Count - 1 && length[i] < d) i++;
                float seg = length[i] - length[i - 1];
                return seg > 0 ? Vector3.Lerp(line[i - 1], line[i], (d - length[i - 1]) / seg) : line[i];
            }, null);
        }

        // Fast turns the short way to the target; the other modes add the given angles.
        static Vector3 Turn(Vector3 start, Vector3 euler, RotateMode mode)
        {
            if (mode != RotateMode.Fast) return euler;
            Vector3 d = euler - start;
            return new Vector3(Short(d.x), Short(d.y), Short(d.z));
        }

        static float Short(float a)
        {
            a %= 360;
            return a > 180 ? a - 360 : a < -180 ? a + 360 : a;
        }

        public static Tweener DORotate(this Transform t, Vector3 euler, float duration, RotateMode mode)
        {
            Vector3 start = t.eulerAngles, delta = Turn(start, euler, mode);
            return new Tweener(t, duration, null, u => t.eulerAngles = start + delta * u);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 euler, float duration, RotateMode mode)
        {
            Vector3 start = t.localEulerAngles, delta = Turn(start, euler, mode);
            return new Tweener(t, duration, null, u => t.localEulerAngles = start + delta * u);
        }

        public static void DOKill(this Transform t)
        {
            foreach (var tween in TweenRunner.tweens)
                if (tween.target == t) tween.dead = true;
        }
    }
}
