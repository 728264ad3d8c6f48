// A stand-in for the Unity engine: the player loop, scene loading and plain 2D physics, with the host's part
// (the build list, running frames, touches and keys, reset) that Unity's editor and device would do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static double realtime;
        public static bool quit;
        internal static double time;
        internal static int frameCount, sceneIndex = -1, pendingScene = -1;
        internal static bool loading;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static double fixedClock;

        public static void Load(int index)
        {
            SceneManager.LoadScene(index);
            EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            realtime += frameTime;
            Send("Start", b => !b.started, b => b.started = true);
            fixedClock += Time.deltaTime;
            while (fixedClock >= Time.fixedDeltaTime - 1e-6)
            {
                fixedClock -= Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics(Time.fixedDeltaTime);
            }
            Send("Update");
            foreach (Coroutine c in routines.ToList())
            {
                if (c.owner == null || (c.frame < frameCount && (c.realtime ? realtime : time) >= c.until - 1e-6 && !Step(c)))
                {
                    routines.Remove(c);
                }
            }
            Send("LateUpdate");
            Input.EndFrame();
            EndFrame();
        }

        public static void Touch(float x, float y) => Input.touch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };

        public static void Release()
        {
            if (Input.touch.HasValue)
            {
                Input.touch = new Touch { position = Input.touch.Value.position, phase = TouchPhase.Ended };
            }
        }

        public static void Press(KeyCode key) => Input.keys.Add(key);

        public static void Reset()
        {
            foreach (GameObject o in objects.ToList())
            {
                Kill(o);
            }
            routines.Clear();
            overlaps.Clear();
            PlayerPrefs.values.Clear();
            Input.touch = null;
            Input.keys.Clear();
            time = realtime = fixedClock = 0;
            Time.timeScale = 1;
            sceneIndex = pendingScene = -1;
            quit = false;
            GUIUtility.systemCopyBuffer = "";
        }

        internal static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                return false;
            }
            c.frame = frameCount;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            // Any other yielded value, including another coroutine or an IEnumerator, sets until
            // to 0 and so resumes on the next frame; Unity instead waits for such a nested
            // coroutine to finish.
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds
                : c.routine.Current is WaitForSecondsRealtime r ? realtime + r.seconds : 0;
            return true;
        }

        internal static void Awaken(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Behaviour b in go.components.OfType<Behaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        static void EndFrame()
        {
            foreach (GameObject o in doomed.ToList())
            {
                Kill(o);
            }
            doomed.Clear();
            if (pendingScene < 0)
            {
                return;
            }
            foreach (GameObject o in objects.Where(o => o.transform.parentTransform is null && !o.kept).ToList())
            {
                Kill(o);
            }
            sceneIndex = pendingScene;
            pendingScene = -1;
            loading = true;
            scenes[sceneIndex].build();
            loading = false;
            foreach (GameObject o in objects.Where(o => o.transform.parentTransform is null).ToList())
            {
                Awaken(o);
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
            go.transform.parentTransform?.children.Remove(go.transform);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        /// <summary>
        /// Only MonoBehaviours get messages, and apart from Awake and OnTriggerEnter2D these frame
        /// messages are the only ones ever sent, so OnEnable, OnDisable and OnDestroy never run,
        /// unlike in Unity.
        /// </summary>
        static void Send(string message, Func<Behaviour, bool> when = null, Action<Behaviour> before = null)
        {
            foreach (Behaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (b.isActiveAndEnabled && (when == null || when(b)))
                {
                    before?.Invoke(b);
                    Call(b, message);
                }
            }
        }

        static void Call(Component target, string message, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        /// <summary>
        /// Unlike Unity's physics, this only adds gravity, moves bodies, lands a falling body on
        /// the top of a solid box and reports trigger entries. There are no side or ceiling hits,
        /// no collision messages and no OnTriggerStay2D or OnTriggerExit2D. A TilemapCollider2D
        /// counts as a plain box of its size.
        /// </summary>
        static void Physics(float dt)
        {
            List<Collider2D> colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Collider2D me = colliders.FirstOrDefault(c => c.gameObject == body.gameObject);
                float half = me == null ? 0 : me.size.y / 2;
                Vector3 p = body.transform.position;
                float bottom = p.y - half;
                body.velocity.y += -9.81f * body.gravityScale * dt;
                p += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
                foreach (Collider2D c in colliders.Where(c => me != null && !c.isTrigger && c != me))
                {
                    float top = c.transform.position.y + c.size.y / 2;
                    if (body.velocity.y <= 0 && bottom >= top - 0.01f && p.y - half < top
                        && Math.Abs(p.x - c.transform.position.x) < (me.size.x + c.size.x) / 2)
                    {
                        p.y = top + half;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = p;
                foreach (Collider2D c in colliders.Where(c => me != null && c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (!Overlap(me, c))
                    {
                        overlaps.Remove((me, c));
                    }
                    else if (overlaps.Add((me, c)))
                    {
                        c.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnTriggerEnter2D", me));
                        body.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnTriggerEnter2D", c));
                    }
                }
            }
        }
    }
}
