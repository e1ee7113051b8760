// Stand-in of the Unity engine, not Unity's code: parts that hold state and draw nothing (each can
// say in one line what it would draw), input, the camera, 2D hits, scenes and the UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public override string Drawing() => "material " + material.color;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override string Drawing() => "sprite " + sprite?.name + " " + color;
    }

    public class Light : Component
    {
        public float intensity = 1;
        public Color color = Color.white;
        public override string Drawing() => $"light {intensity:0.00} {color}";
    }

    public class Animator : Component
    {
        public string state;

        // The state last played
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;

        // Nothing is drawn, so the time in the animation is not kept
        public void SetTime(double time) { }

        public override string Drawing() => state == null ? null : "animation " + state;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays for the clip's length (or loops), on simulated time
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool mute, loop;
        bool playing;
        float from;
        double since;

        public float time
        {
            get
            {
                float t = from + (playing ? (float)(Engine.now - since) * pitch : 0);
                return loop && clip ? t % clip.length : t;
            }
            set { from = value; since = Engine.now; }
        }

        public bool isPlaying => playing && clip && (loop || time < clip.length);

        public void Play() { playing = true; since = Engine.now; }

        public void Stop() { playing = false; from = 0; }

        public override string Drawing() => isPlaying ? "sound " + clip.name + (mute ? " (muted)" : "") : null;
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        // Stand-in only: the texture last set
        public static Texture2D texture;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    // A plain camera: 100 pixels a unit, its position at the middle of a 960 x 540 screen
    public class Camera : Component
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(d.x * 100 + 480, d.y * 100 + 270, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + new Vector3((s.x - 480) / 100, (s.y - 270) / 100, s.z);
    }

    public abstract class Collider2D : Component
    {
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override bool OverlapPoint(Vector2 p) => Physics2D.Distance2(transform.position, p) <= radius * radius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // At a point: the collider there whose centre is nearest
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Object.FindObjectsOfType<Collider2D>().Where(c => c.OverlapPoint(origin))
                .OrderBy(c => Distance2(c.transform.position, origin)).FirstOrDefault()
        };

        internal static float Distance2(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        // Screen pixels; the host moves it
        public static Vector3 mousePosition;

        // Stand-in only: the host holds or lets go of a key or mouse button for the frames to come
        public static void Hold(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        // For the frame a key or mouse button goes down
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool anyKeyDown => held.Any(k => !before.Contains(k));

        internal static void EndFrame() => before = new HashSet<KeyCode>(held);
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static event Action quitting;

        // At the end of the frame, from the builder the host registered under that name
        public static void LoadLevel(string name)
        {
            if (SceneManager.builders.ContainsKey(name)) Engine.pendingScene = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
        }

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Stand-in only: the host's scene builders, by name
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ForEach(c => c());
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public override string Drawing() => "image " + sprite?.name;
    }

    public class Text : Component
    {
        public string text = "";
        public override string Drawing() => "text \"" + text + "\"";
    }

    public class Slider : Component
    {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
        public override string Drawing() => $"slider {v:0.00}";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public SpriteState spriteState;
        public UnityEvent onClick = new UnityEvent();

        // Stand-in only: a click on the button; one that is off does nothing
        public bool Click()
        {
            if (!interactable || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }

        public override string Drawing() => "button " + (interactable ? "on" : "off");
    }
}
