// Stands in for the Unity engine: its value types, static helpers and the plain components the
// scripts use. They hold values and do the sums the scripts rely on; nothing is drawn.
using System;
using System.Diagnostics;

namespace UnityEngine {

    public struct Vector2 {

        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator /(Vector2 v, float d) {
            return new Vector2(v.x / d, v.y / d);
        }
    }

    public struct Rect {

        public Vector2 position;
        public Vector2 size;

        public Rect(Vector2 position, Vector2 size) {
            this.position = position;
            this.size = size;
        }
    }

    /// <summary>
    /// Channels from 0 to 1. A struct of values, so equal colours are equal in a HashSet.
    /// </summary>
    public struct Color {

        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color yellow { get { return new Color(1f, 1f, 0f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f); } }

        /// <summary>
        /// Each colour channel from sRGB gamma to linear; alpha stays.
        /// </summary>
        public Color linear {
            get { return new Color(ToLinear(r), ToLinear(g), ToLinear(b), a); }
        }

        static float ToLinear(float c) {
            return c <= 0.04045f ? c / 12.92f : (float)System.Math.Pow((c + 0.055) / 1.055, 2.4);
        }
    }

    public static class Mathf {

        public static float Sqrt(float f) {
            return MathF.Sqrt(f);
        }

        public static float Clamp01(float value) {
            return MathF.Min(MathF.Max(value, 0f), 1f);
        }

        public static float Abs(float f) {
            return MathF.Abs(f);
        }
    }

    public static class Random {

        static System.Random generator = new System.Random();

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range(int min, int max) {
            return generator.Next(min, max);
        }
    }

    public static class Time {

        /// <summary>
        /// Seconds since the game began.
        /// </summary>
        public static float time {
            get { return (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds; }
        }
    }

    public static class Application {

        public static event Action quitting;

        public static void Quit() {
            if (quitting != null) {
                quitting();
            }
        }
    }

    public static class Screen {

        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public class Camera : Component {
    }

    public static class RectTransformUtility {

        /// <summary>
        /// Without a camera (an overlay canvas): the screen point in canvas units, less the
        /// anchoredPositions of rect and its RectTransform parents.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            Canvas canvas = rect.GetComponentInParent<Canvas>();
            localPoint = screenPoint / (canvas == null ? 1f : canvas.scaleFactor);
            for (RectTransform t = rect; t != null; t = t.parent as RectTransform) {
                localPoint.x -= t.anchoredPosition.x;
                localPoint.y -= t.anchoredPosition.y;
            }
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    public class Canvas : Component {

        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Component {

        public bool blocksRaycasts = true;
    }

    /// <summary>
    /// Plays and emits by flags; no particle is made.
    /// </summary>
    public class ParticleSystem : Component {

        bool emitting = true;

        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play() {
            isPlaying = true;
        }

        /// <summary>
        /// A handle on its system, so enabled writes through even from a copy kept in a field.
        /// </summary>
        public struct EmissionModule {

            ParticleSystem system;

            internal EmissionModule(ParticleSystem system) {
                this.system = system;
            }

            public bool enabled {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }
    }
}
