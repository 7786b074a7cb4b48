// Stand-in for the Unity engine: UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.SceneManagement.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        /// <summary>A new value is clamped to 0..1 and sent to onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                var v = Mathf.Clamp01(value);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class SceneManager
    {
        /// <summary>The build's scene list: each builds its scene's objects in code.</summary>
        public static readonly List<Action> buildScenes = new List<Action>();
        static AsyncOperation loading;
        static int loadingIndex;

        public static void LoadScene(int index)
        {
            Engine.DestroyAll();
            Engine.Build(buildScenes[index]);
        }

        public static AsyncOperation LoadSceneAsync(int index)
        {
            // A second call drops the first operation, which then never completes; Unity carries
            // out both.
            loadingIndex = index;
            return loading = new AsyncOperation();
        }

        // Progress rises each frame and holds at 0.9 until activation is allowed.
        internal static void Progress()
        {
            if (loading == null) return;
            if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            else if (loading.allowSceneActivation)
            {
                var done = loading;
                loading = null;
                LoadScene(loadingIndex);
                done.progress = 1;
                done.isDone = true;
            }
        }

        internal static void Reset() => loading = null;
    }
}
