// Stands in for the Unity engine's player loop and scene loading: the objects alive, the calls
// into the scripts' Awake, Start and Update, and the frames and scenes that the start asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public static class Engine {

        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loading;

        /// <summary>
        /// One frame: Start on each active script that has not started, those that another Start
        /// activates included, then Update on each, then the scene load asked for during the frame.
        /// click holds the left mouse button down for this frame.
        /// </summary>
        public static void RunFrame(bool click) {
            Input.mouseDown = click;
            bool started = true;
            while (started) {
                started = false;
                foreach (Component script in Scripts().Where(s => !s.started)) {
                    if (Runs(script)) {
                        script.started = started = true;
                        Call(script, "Start");
                    }
                }
            }
            foreach (Component script in Scripts().Where(s => s.started)) {
                if (Runs(script)) {
                    Call(script, "Update");
                }
            }
            Input.mouseDown = false;
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>
        /// Awake on each script of go's active tree that has not had it, unless a scene is being
        /// built: its objects wake once all are built and their fields set.
        /// </summary>
        internal static void Wake(GameObject go) {
            if (loading || go == null || !go.activeInHierarchy) {
                return;
            }
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray()) {
                if (go != null && !script.awoken) {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// The scripts' own methods are private or public, so they are called by name.
        /// </summary>
        internal static void Call(Component script, string method) {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo info = script.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null);
            if (info != null) {
                info.Invoke(script, null);
            }
        }

        static Component[] Scripts() {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }

        static bool Runs(Component script) {
            return script != null && script.gameObject.activeInHierarchy;
        }
    }

    public static class Input {

        internal static bool mouseDown;

        /// <summary>
        /// True during the frame of the start's click, which presses the left button (0).
        /// </summary>
        public static bool GetMouseButtonDown(int button) {
            return button == 0 && mouseDown;
        }
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {

        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int pending = -1;

        /// <summary>
        /// The stand-in's own: the start hands in what builds the scene of each build index.
        /// </summary>
        public static void Register(int sceneBuildIndex, Action build) {
            scenes[sceneBuildIndex] = build;
        }

        /// <summary>
        /// The scene is built after the current frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            pending = sceneBuildIndex;
        }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep, builds the scene asked for,
        /// then wakes its objects.
        /// </summary>
        internal static void LoadPending() {
            if (pending < 0) {
                return;
            }
            Action build = scenes[pending];
            pending = -1;
            foreach (GameObject root in Roots().Where(o => !o.kept)) {
                Object.Destroy(root);
            }
            Engine.loading = true;
            build();
            Engine.loading = false;
            foreach (GameObject root in Roots()) {
                Engine.Wake(root);
            }
        }

        static GameObject[] Roots() {
            return Engine.objects.Where(o => o.transform.parent == null).ToArray();
        }
    }
}
