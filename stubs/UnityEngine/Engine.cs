// Stand-in for the Unity engine, written for these scripts (see README): time, input, camera,
// colliders, sound, sprites, saved settings, the log, UI text and scenes. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    // One frame is 0.02 s, with one FixedUpdate a frame.
    public static class Time {
        public const float deltaTime = 0.02f, fixedDeltaTime = deltaTime;
        public static float time => Host.frame * deltaTime;
        public static float timeSinceLevelLoad => (Host.frame - Host.levelFrame) * deltaTime;
    }

    public static class Input {
        internal static int button = -1;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == Input.button;
    }

    // An orthographic camera centred on its position, on a screen of 800x600 pixels.
    public class Camera : Component {
        const float width = 800, height = 600;
        public float orthographicSize = 5;

        public static Camera main => Host.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        float halfWidth => orthographicSize * width / height;

        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            transform.position + new Vector3((point.x / width * 2 - 1) * halfWidth, (point.y / height * 2 - 1) * orthographicSize, point.z);

        public Vector3 WorldToViewportPoint(Vector3 point) {
            Vector3 offset = point - transform.position;
            return new Vector3(offset.x / halfWidth / 2 + 0.5f, offset.y / orthographicSize / 2 + 0.5f, offset.z);
        }
    }

    public abstract class Collider2D : Component {
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
        public override bool OverlapPoint(Vector2 point) => Vector3.Distance(transform.position, new Vector3(point.x, point.y, transform.position.z)) <= radius;
    }

    // Keeps only the play position: time advances while the source plays.
    public class AudioSource : Component {
        public float time;
        public float volume = 1;
        float delay;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void PlayDelayed(float delay) {
            this.delay = delay;
            Play();
        }

        void Update() {
            if (!isPlaying) return;
            if (delay > 0) delay -= Time.deltaTime;
            else time += Time.deltaTime;
        }
    }

    public class SpriteRenderer : Component {
        public Color color = new Color(1, 1, 1, 1);
    }

    // Stands for an animation clip that loops and calls its events on its object at the end of
    // each loop.
    public class LoopingClip : Component {
        public float length;
        public string[] events;
        float elapsed;

        void Update() {
            elapsed += Time.deltaTime;
            if (elapsed < length) return;
            elapsed -= length;
            foreach (string methodName in events) gameObject.SendMessage(methodName);
        }
    }

    // Kept for the run.
    public static class PlayerPrefs {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public static float GetFloat(string key) => floats.TryGetValue(key, out float value) ? value : 0;
        public static void SetFloat(string key, float value) => floats[key] = value;
    }

    public static class Debug {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public class HideInInspector : System.Attribute { }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
        public string name;
    }

    // The scenes are those the host registers in Host.Scenes, in build order.
    public static class SceneManager {
        public static int sceneCountInBuildSettings => Host.Scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene, name = Host.Scenes[Host.scene].name };
        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }
}

namespace UnityEngine.Rendering { }
