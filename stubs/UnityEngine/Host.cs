// Stand-in for Unity's engine (UnityEngine): the player loop on simulated time, input, and a text print of the screen.
// Host is what the start and the tests drive in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static string banner;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        public static bool quit;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        // A new scene: no objects, time at zero, prefs read from the file, the SDKs as at install.
        public static void Reset(string prefsFile)
        {
            roots.Clear();
            behaviours.Clear();
            routines.Clear();
            quit = false;
            banner = null;
            Time.frameCount = 0;
            Debug.unityLogger.logEnabled = true;
            PlayerPrefs.Load(prefsFile);
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            GoogleMobileAds.Api.AdRequest.Last = null;
            GoogleMobileAds.Api.Mediation.Chartboost.MediationConsent.consent.Clear();
            Mintegral.Reset();
            EasyMobile.Advertising.Reset();
            Lean.Localization.LeanLocalization.phrases.Clear();
            InAppStore.paid = false;
        }

        public static void Frame()
        {
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (!b.awake && b.gameObject.activeInHierarchy)
                {
                    b.awake = true;
                    Send(b, "Awake");
                }
            foreach (MonoBehaviour b in all)
                if (b.awake && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in all)
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (Time.time >= r.resumeAt - 0.0001f) Step(r);
            Input.buttonDown = false;
            Input.key = null;
            Time.frameCount++;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !quit; i++) Frame();
        }

        static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(b.GetType(), message)] = method;
            }
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            // Only the owner's destruction ends a routine here; Unity also stops a behaviour's
            // coroutines when its game object is deactivated.
            if (r.owner.destroyed || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
        }

        public static void PressKey(KeyCode key)
        {
            Input.key = key;
            Frame();
        }

        // Presses the mouse at from, moves it to to over frames of at most 10 pixels, and lets go.
        public static void Drag(Vector2 from, Vector2 to)
        {
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt((to.x - from.x) * (to.x - from.x) + (to.y - from.y) * (to.y - from.y)) / 10));
            Input.mousePosition = new Vector3(from.x, from.y, 0);
            Input.button = Input.buttonDown = true;
            Frame();
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = new Vector3(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps, 0);
                Frame();
            }
            Input.button = false;
            Frame();
        }

        // Clicks the n-th visible, interactable button of that name, unless an image drawn over it takes the click
        // (a raycast target outside the button, as a full-screen fade or overlay is); false where nothing was clicked.
        public static bool Click(string name, int n = 1)
        {
            List<(Transform t, bool interactable)> drawn = new List<(Transform, bool)>();
            Collect(roots, true, drawn);
            int i = drawn.FindIndex(d => d.interactable && d.t.GetComponent<Button>() != null && d.t.gameObject.name == name && --n == 0);
            if (i < 0) return false;
            for (int j = i + 1; j < drawn.Count; j++)
                if (drawn[j].t.GetComponent<Image>()?.raycastTarget == true && !IsInside(drawn[j].t, drawn[i].t)) return false;
            drawn[i].t.GetComponent<Button>().onClick.Invoke();
            return true;
        }

        // The shown objects in the order they are drawn.
        static void Collect(List<Transform> list, bool interactable, List<(Transform, bool)> drawn)
        {
            foreach (Transform t in list.FindAll(Shown))
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                bool canClick = interactable && (group == null || group.interactable);
                drawn.Add((t, canClick));
                Collect(t.children, canClick, drawn);
            }
        }

        static bool IsInside(Transform t, Transform ancestor) => t != null && (t == ancestor || IsInside(t.parent, ancestor));

        static bool Shown(Transform t)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            return t.gameObject.activeSelf && (group == null || group.alpha > 0);
        }

        // What is drawn on screen, as text: an object a line, under its parent, with its leaf children after '|'.
        public static string Show()
        {
            StringBuilder text = new StringBuilder();
            foreach (Transform t in roots.FindAll(Visible)) Print(text, t, 0);
            if (banner != null) text.AppendLine("[banner " + banner + "]");
            return text.ToString();
        }

        static void Print(StringBuilder text, Transform t, int depth)
        {
            List<Transform> shown = t.children.FindAll(Visible);
            text.Append(' ', depth * 2).Append(Describe(t));
            foreach (Transform child in shown)
                if (!child.children.Exists(Shown)) text.Append(" | ").Append(Describe(child));
            text.AppendLine();
            foreach (Transform child in shown)
                if (child.children.Exists(Shown)) Print(text, child, depth + 1);
        }

        static bool Visible(Transform t) => Shown(t) && (Draws(t) || t.children.Exists(Shown));

        static bool Draws(Transform t) => t.GetComponent<Text>() != null || t.GetComponent<Button>() != null ||
            t.GetComponent<SpriteRenderer>() != null || t.GetComponent<Image>()?.color.a > 0;

        static string Describe(Transform t)
        {
            StringBuilder text = new StringBuilder(t.gameObject.name);
            if (t.GetComponent<Text>() is Text label) text.Append(" \"" + label.text + "\"");
            Sprite sprite = t.GetComponent<Image>()?.sprite ?? t.GetComponent<SpriteRenderer>()?.sprite;
            if (!string.IsNullOrEmpty(sprite?.name)) text.Append(" [" + sprite.name + "]");
            if (t.GetComponent<Button>() != null) text.Append(" <button>");
            Quaternion q = t.localRotation;
            if (Quaternion.Angle(q, Quaternion.identity) > 0.01f)
            {
                // Unity's Euler angles (rotation about z, then x, then y), each from -180 to 180
                float x = MathF.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
                float y = MathF.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
                float z = MathF.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
                text.Append(string.Format(CultureInfo.InvariantCulture, " rotation x {0:0.0} y {1:0.0} z {2:0.0}", x * Mathf.Rad2Deg, y * Mathf.Rad2Deg, z * Mathf.Rad2Deg));
            }
            return text.ToString();
        }
    }

    public static class Time
    {
        internal static int frameCount;
        /// <summary>
        /// The step is fixed at a sixtieth of a second, so each Frame advances time by exactly
        /// that; Unity's deltaTime follows the real length of each frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        /// <summary>
        /// Time is derived from the frame count alone, for example 120 frames give 2 seconds,
        /// rather than measured as in Unity.
        /// </summary>
        public static float time => frameCount * deltaTime;
    }

    /// <summary>
    /// Only Escape exists here, unlike Unity's full set of key codes.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool button, buttonDown;
        internal static KeyCode? key;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode k) => key == k;
        /// <summary>
        /// Only button 0 is tracked here, so any other button reads false; Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButton(int b) => b == 0 && button;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
