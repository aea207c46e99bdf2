// Stand-in for the Unity engine: the host's frame loop, scenes, input, time, PlayerPrefs and the UI
// components that src/ calls. A frame is one fixed step; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // One builder per build index; the host registers them.
        public static Action[] scenes;
        public static int scene;
        public static int frame;
        public static double time => frame * 0.02;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int pendingScene = -1;
        static List<Routine> routines = new List<Routine>();
        static List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
        }

        public static void Run(int frames)
        {
            for (int index = 0; index < frames; index++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.enabled)
                {
                    behaviour.started = true;
                    // Only Start, the three update messages and OnTriggerEnter2D are ever sent.
                    // Unity also calls Awake, OnEnable and OnDestroy, which never run here.
                    Send(behaviour, "Start");
                }
            }
            // One FixedUpdate and one physics pass run in every frame, with triggers sent before
            // Update. Unity may run zero or several fixed steps in a frame.
            Send("FixedUpdate");
            Physics();
            Send("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.due <= time + 1e-6)
                {
                    Step(routine);
                }
            }
            Send("LateUpdate");
            List<(Object obj, double due)> due = doomed.FindAll(d => d.due <= time + 1e-6);
            doomed.RemoveAll(d => d.due <= time + 1e-6);
            due.ForEach(d => Kill(d.obj));
            Input.mouseDown = false;
            Input.keys.Clear();
            Input.mouseScrollDelta = new Vector2(0, 0);
            if (pendingScene >= 0)
            {
                Load(pendingScene);
            }
        }

        // Destroys every object of the old scene, then runs the builder of the new one.
        public static void Load(int index)
        {
            pendingScene = -1;
            objects.ToList().ForEach(Kill);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            frame = 0;
            scene = index;
            scenes[index]();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Messages are found by name, whatever their access.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Physics()
        {
            List<Component> parts = objects.Where(o => o.active).SelectMany(o => o.components).ToList();
            foreach (Rigidbody2D body in parts.OfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * Time.deltaTime, Vector3.forward) * body.transform.rotation;
            }
            List<Collider2D> colliders = parts.OfType<Collider2D>().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
                    if (a.gameObject != b.gameObject && dx * dx + dy * dy < (a.radius + b.radius) * (a.radius + b.radius) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter2D", b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, "OnTriggerEnter2D", a));
            }
        }

        // Runs to the first yield at once.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.due = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            }
            else
            {
                routines.Remove(routine);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            doomed.Add((obj, time + t));
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            obj.destroyed = true;
        }

        // An active copy: fields that pointed at the original or its components point at the copy's.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            Dictionary<Object, Object> map = new Dictionary<Object, Object> { [original] = copy };
            copy.components = original.components.Select(c => (Component)(map[c] = c.Clone())).ToList();
            copy.transform = (Transform)map[original.transform];
            foreach (Component component in copy.components)
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 seconds, also in Update, where Unity gives the real length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 600 that the host may change, where Unity reports the actual window size.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    // The host sets these for the next frame; the frame's click, keys and wheel are then cleared.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static bool mouseDown;
        public static HashSet<string> keys = new HashSet<string>();

        /// <summary>
        /// Only button 0 can read true; Unity also reports the other buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        /// <summary>
        /// Any name is accepted and must match exactly as typed, where Unity throws on a key name
        /// it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) => keys.Contains(name);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Read by the host, which ends its run.
        public static bool quitRequested;

        public static void Quit()
        {
            // Only sets the flag, where Unity closes the player itself.
            quitRequested = true;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Kept in memory and in a plain text file in the working folder, so that it lasts from run to run.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Plain fields: nothing clamps value, and maxValue starts at 0. A Unity Slider clamps
        /// value to its range and starts maxValue at 1.
        /// </summary>
        public float value;
        public float maxValue;
    }

    public class Image : Component
    {
        /// <summary>
        /// Starts as all zeros, where a Unity Image starts white.
        /// </summary>
        public Color color;
    }
}
