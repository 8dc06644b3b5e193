// Stand-in for the Unity engine, which is not rebuilt: the members that src/ calls, and in Host the
// few that the host (example/ and the tests) needs to build scenes, run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public enum Space { World, Self }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion {
        /// <summary>
        /// Ignores the angles and returns the default value, unlike Unity, which builds the
        /// rotation they describe.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion();
    }

    public class Object {
        internal bool destroyed;

        /// <summary>
        /// Removes the object at once, unlike Unity, which delays destruction until after the
        /// current frame's update loop.
        /// </summary>
        public static void Destroy(Object o) {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            else if (o is GameObject g) GameObject.all.Remove(g);
        }

        /// <summary>
        /// Casts to GameObject, so a component argument throws here, unlike Unity, which also
        /// accepts a component on a root object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

        /// <summary>Clones the original's whole object with copies of its components.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            // Copies only the source object's own components, not its children, unlike Unity,
            // which clones the whole hierarchy.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            foreach (Component c in source.components.Where(c => !(c is Transform))) {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour b) {
                    b.started = false;
                    b.Send("Awake");
                }
            }
            return original is GameObject ? copy as T : (T)(object)copy.components.First(c => c.GetType() == original.GetType());
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string name;
        /// <summary>
        /// Accepts any tag string, unlike Unity, which throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as MonoBehaviour)?.Send("Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        public Vector3 position;
        public Transform parent;
        /// <summary>There is no rotation, so right is the world's x.</summary>
        public Vector3 right => Vector3.right;
        public void Translate(Vector3 v, Space relativeTo = Space.Self) => position = position + v;
    }

    public class MonoBehaviour : Component {
        internal bool started;
        internal bool alive => !destroyed && gameObject.activeInHierarchy;

        /// <summary>Calls the message by name, private or public, on a live and active behaviour.</summary>
        internal void Send(string message, object arg = null) {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && alive)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine) {
            var r = new Coroutine { owner = this, routine = routine };
            Host.Step(r);
            return r;
        }
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collision2D {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    /// <summary>MovePosition takes effect at the frame's physics step; the last call wins.</summary>
    public class Rigidbody2D : Component {
        internal Vector2? target;
        public void MovePosition(Vector2 position) => target = position;
    }

    public class Animator : Component {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string playing;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void Play(string state) => playing = state;
    }

    public class AudioSource : Component {
        public bool isPlaying;
        public void Play(ulong delay = 0) => isPlaying = true;
    }

    public class TextMesh : Component {
        public string text;
    }

    public static class Time {
        public static float time, deltaTime, timeScale = 1f;
    }

    public static class Input {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> pressed = new HashSet<string>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButtonDown(string name) => pressed.Contains(name);
    }

    public static class Application {
        public static void Quit() => Host.quit = true;
    }

    /// <summary>Keys and values, saved to Host.prefsFile so that they last from one run to the next.</summary>
    public static class PlayerPrefs {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T none) => values.TryGetValue(key, out object v) && v is T t ? t : none;
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static void Save() => File.WriteAllLines(Host.prefsFile,
            values.Select(p => p.Key + "\t" + p.Value.GetType().Name + "\t" + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));

        internal static void Load() {
            values.Clear();
            if (!File.Exists(Host.prefsFile)) return;
            foreach (string[] f in File.ReadAllLines(Host.prefsFile).Select(l => l.Split('\t'))) {
                values[f[0]] = Convert.ChangeType(f[2], Type.GetType("System." + f[1]), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>What the host side does in place of the engine's player: scenes, frames, input.</summary>
    public static class Host {
        public static string[] buildScenes = new string[0];
        /// <summary>Builds the objects of a scene that has just been loaded (Unity's sceneLoaded).</summary>
        public static Action<Scene> sceneLoaded;
        public static string prefsFile;
        public static bool quit;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        /// <summary>A new run: no objects, time at zero, the prefs read back from the file.</summary>
        public static void Begin(string prefs, string[] scenes) {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            coroutines.Clear();
            Input.axes.Clear();
            Input.pressed.Clear();
            Time.time = 0;
            Time.timeScale = 1f;
            quit = false;
            prefsFile = prefs;
            buildScenes = scenes;
            PlayerPrefs.Load();
        }

        public static void Hold(string axis, float value) => Input.axes[axis] = value;
        public static void Press(string button) => Input.pressed.Add(button);
        public static IEnumerable<GameObject> Shown => GameObject.all.Where(g => g.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Behaviours => Shown.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>One frame of the given seconds.</summary>
        public static void Frame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours.Where(b => !b.started)) {
                b.started = true;
                b.Send("Start");
            }
            if (Time.timeScale > 0) {
                // Runs FixedUpdate once per frame and only while timeScale is above zero, unlike
                // Unity, which follows its own fixed timestep, zero or several times per frame.
                foreach (MonoBehaviour b in Behaviours.Where(b => b.started)) b.Send("FixedUpdate");
                foreach (Rigidbody2D rb in Shown.SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(rb => rb.target != null)) {
                    rb.transform.position = rb.target.Value;
                    rb.target = null;
                }
                Contacts();
            }
            foreach (MonoBehaviour b in Behaviours.Where(b => b.started)) b.Send("Update");
            foreach (Coroutine r in coroutines.ToList()) {
                // Drops a coroutine only when its behaviour or object is destroyed, unlike Unity,
                // which also stops it when the object is deactivated.
                if (r.owner.destroyed || r.owner.gameObject.destroyed) coroutines.Remove(r);
                else if (Time.time >= r.resumeAt) {
                    coroutines.Remove(r);
                    Step(r);
                }
            }
            Input.pressed.Clear();
        }

        internal static void Step(Coroutine r) {
            if (!r.routine.MoveNext()) return;
            r.resumeAt = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
            coroutines.Add(r);
        }

        /// <summary>Two active objects touch while their positions are less than 1 unit apart.</summary>
        static void Contacts() {
            var now = new HashSet<(GameObject, GameObject)>();
            List<GameObject> objects = Shown.ToList();
            for (int i = 0; i < objects.Count; i++) {
                for (int j = i + 1; j < objects.Count; j++) {
                    GameObject a = objects[i], b = objects[j];
                    if (!a.activeInHierarchy || !b.activeInHierarchy) continue;
                    // Any two active objects can touch without colliders or a rigidbody, unlike
                    // Unity, which sends collision messages only between colliders.
                    bool touches = Vector3.Distance(a.transform.position, b.transform.position) < 1;
                    if (touches) now.Add((a, b));
                    if (touches != touching.Contains((a, b))) {
                        string message = touches ? "OnCollisionEnter2D" : "OnCollisionExit2D";
                        foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().ToList()) m.Send(message, new Collision2D { gameObject = b });
                        foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour>().ToList()) m.Send(message, new Collision2D { gameObject = a });
                    }
                }
            }
            touching = now;
        }

        internal static void Load(string name) {
            foreach (GameObject g in GameObject.all.Where(g => !g.kept).ToList()) Object.Destroy(g);
            SceneManager.active = new Scene { name = name, buildIndex = Array.IndexOf(buildScenes, name) };
            sceneLoaded?.Invoke(SceneManager.active);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager {
        internal static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int buildIndex) => LoadScene(Host.buildScenes[buildIndex]);

        /// <summary>
        /// Loads at once inside the call, unlike Unity, which finishes the load in the next frame.
        /// </summary>
        public static void LoadScene(string name) {
            if (Array.IndexOf(Host.buildScenes, name) < 0)
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else Host.Load(name);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }
}
