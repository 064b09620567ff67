// Stand-in for the Unity engine: the host's side. It holds the loaded scene, builds scene n through the
// host's builder, steps one frame in Unity's order and runs the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Host
    {
        /// <summary>
        /// Each frame advances a fixed 0.05 seconds of scaled time, whereas Unity's deltaTime
        /// follows the real length of each frame.
        /// </summary>
        public const float FrameTime = 0.05f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Action<int> build;
        static int frame;

        /// <summary>A run: normal time, scene 0 built by the host's builder.</summary>
        public static void Start(Action<int> sceneBuilder, bool android)
        {
            build = sceneBuilder;
            Time.timeScale = 1;
            Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
            Load(0);
        }

        static void Load(int level)
        {
            objects.Clear();
            routines.Clear();
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevel = level;
            Application.levelToLoad = null;
            build(level);
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        /// <summary>One frame: Start once, physics, Update, coroutines, LateUpdate, destroys, level load.</summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            // Physics runs once per frame and only while time runs, not on Unity's fixed timestep.
            // FixedUpdate is never sent.
            if (Time.deltaTime > 0) Physics.Simulate();
            foreach (var script in Scripts().Where(s => s.started)) Call(script, "Update");
            foreach (var r in routines.ToList())
                if (!objects.Contains(r.owner.gameObject)) routines.Remove(r);
                else if (frame > r.frame && Time.timeSinceLevelLoad >= r.wake) Resume(r);
            foreach (var script in Scripts().Where(s => s.started)) Call(script, "LateUpdate");
            foreach (var obj in destroyed)
                if (obj is GameObject gone) objects.Remove(gone);
                else ((Component)obj).gameObject.components.Remove((Component)obj);
            destroyed.Clear();
            Input.mouseDown = false;
            Input.keyDown = KeyCode.None;
            Input.touches = new Touch[0];
            if (Application.levelToLoad is int level) Load(level);
        }

        /// <summary>Sends OnApplicationQuit to every script, as Unity does when the player quits.</summary>
        public static void Quit()
        {
            foreach (var script in Scripts()) Call(script, "OnApplicationQuit");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume((owner, routine, 0, 0));

        static void Resume((MonoBehaviour owner, IEnumerator routine, float wake, int frame) r)
        {
            routines.Remove(r);
            if (!r.routine.MoveNext()) return;
            float wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((r.owner, r.routine, Time.timeSinceLevelLoad + wait, frame));
        }

        /// <summary>Calls the script's method of that name, as Unity's messages do; an exception is logged, as Unity logs it.</summary>
        internal static bool Call(MonoBehaviour script, string name, object argument = null)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            try { method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            return true;
        }
    }
}
