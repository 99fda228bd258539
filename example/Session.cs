/*
 * Runs one session. Start configures Host, queues the first scene and runs one frame, then Execute
 * turns each text command into waits, key presses, touches or printed state. Touch, Tap and Drag
 * set Input's touch and mouse state before each Host.Frame, and they empty the touches after a
 * lift so the next frame sees no finger. The click command finds only active objects, while print
 * goes through FindAny and also reaches inactive ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // One run of the program: starts the player loop at a scene and turns commands into frames and input.
    public class Session
    {
        /// <summary>
        /// This callback receives every line the session prints. Start also makes it Debug.Sink, so
        /// engine logs are interleaved with command output.
        /// </summary>
        readonly Action<string> output;
        public bool Ended { get { return Host.QuitRequested; } }

        public Session(Action<string> output)
        {
            this.output = output;
        }

        /// <summary>
        /// Host.Reset comes first so that a new run does not inherit the last one's state. The
        /// build list must be set before LoadScene, which checks the index against it. A null scene
        /// starts at index 0, the logo scene. An unknown name gives index -1, which LoadScene
        /// rejects with an ArgumentException. LoadScene only records the index as pending; the
        /// Frame call runs with it.
        /// </summary>
        public void Start(string scene)
        {
            Host.Reset();
            Debug.Sink = output;
            Host.BuildList = Scenes.BuildList;
            Host.Tags = new HashSet<string>(Scenes.Tags);
            Host.SceneBuilder = Scenes.Build;
            Host.BuildAssets(Assets.Build);
            SceneManager.LoadScene(scene == null ? 0 : Array.IndexOf(Scenes.BuildList, scene));
            Host.Frame();
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Words are split on spaces and empty entries are dropped, so a blank line, or a command
        /// missing its numbers, throws IndexOutOfRangeException. The click and print commands take
        /// everything after their first six characters, so names and paths may contain spaces.
        /// </summary>
        public void Execute(string line)
        {
            string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (a[0])
            {
                case "wait": Host.Run(F(a[1])); break;
                case "click": Click(line.Substring(6).Trim()); break;
                // The name must be a KeyCode member such as Escape, or Enum.Parse throws.
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Host.Frame(); break;
                case "tap": Tap(new Vector2(F(a[1]), F(a[2])), 1); break;
                case "doubletap":
                    Tap(new Vector2(F(a[1]), F(a[2])), 1);
                    // The second tap reports tapCount 2 on both of its frames.
                    Host.Run(0.1f);
                    Tap(new Vector2(F(a[1]), F(a[2])), 2);
                    break;
                case "swipe": Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), F(a[5])); break;
                case "drag": Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), F(a[5]), false); break;
                case "release": Touch(new Vector2(F(a[1]), F(a[2])), Vector2.zero, TouchPhase.Ended, 1); Input.SetTouches(); break;
                // Because from and to are the same point, every middle frame has a zero delta and
                // reports Stationary.
                case "hold": Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[1]), F(a[2])), F(a[3])); break;
                case "print": output(Describe(line.Substring(6).Trim())); break;
                case "prefs":
                    // Sorting by key keeps the listing independent of dictionary order.
                    foreach (KeyValuePair<string, string> kv in PlayerPrefs.All.OrderBy(k => k.Key)) output(kv.Key + " = " + kv.Value);
                    break;
                case "scene": output("scene: " + SceneManager.GetActiveScene().name + " (" + SceneManager.GetActiveScene().buildIndex + ")"); break;
                case "quit": Host.QuitRequested = true; break;
                default: throw new ArgumentException("unknown command " + a[0]);
            }
        }

        /// <summary>
        /// There is always one finger, id 0, mirrored on mouse button 0. Began sets down and held,
        /// Moved or Stationary sets only held, and Ended sets up and clears held. Each call runs
        /// exactly one Host.Frame.
        /// </summary>
        static void Touch(Vector2 p, Vector2 delta, TouchPhase phase, int taps)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = delta, deltaTime = Host.FrameTime, tapCount = taps, phase = phase });
            Input.SetMouse(p, phase == TouchPhase.Began, phase != TouchPhase.Ended, phase == TouchPhase.Ended);
            Host.Frame();
        }

        static void Tap(Vector2 p, int taps)
        {
            Touch(p, Vector2.zero, TouchPhase.Began, taps);
            Touch(p, Vector2.zero, TouchPhase.Ended, taps);
            Input.SetTouches();
        }

        // A finger put down at `from`, moved evenly to `to` over the given seconds, then lifted unless held.
        static void Drag(Vector2 from, Vector2 to, float seconds, bool lift = true)
        {
            // For example, if Host.FrameTime were 0.02, a 0.5 s swipe gives n = 25. That is one
            // Began frame, then 24 frames each moving a 24th of the way, the last landing exactly
            // on to, then one Ended frame. A zero duration still gives two frames: Began at from
            // and Moved at to.
            int n = Math.Max(2, (int)Math.Round(seconds / Host.FrameTime));
            Touch(from, Vector2.zero, TouchPhase.Began, 1);
            Vector2 last = from;
            for (int i = 1; i < n; i++)
            {
                Vector2 p = Vector2.Lerp(from, to, (float)i / (n - 1));
                Vector2 d = p - last;
                Touch(p, d, d == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved, 1);
                last = p;
            }
            // The finger stays as a Stationary touch at to, with no frame run here. The mouse also
            // stays held, so later frames see it still down until release.
            if (!lift) { Input.SetTouches(new Touch { fingerId = 0, position = to, deltaTime = Host.FrameTime, tapCount = 1, phase = TouchPhase.Stationary }); return; }
            Touch(to, Vector2.zero, TouchPhase.Ended, 1);
            Input.SetTouches();
        }

        // Presses the Button of the active object of that name or path.
        void Click(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) { output("click: no active object " + name); return; }
            Button b = go.GetComponent<Button>();
            if (b == null) { output("click: " + name + " has no button"); return; }
            if (!b.Press()) output("click: " + name + " is not interactable");
            Host.Frame();
        }

        /// <summary>
        /// Each root from Host.Roots is searched in turn. The search first looks at every object
        /// under the root, inactive ones included, for one with exactly this name. If the argument
        /// starts with the root's name and a slash, it then looks up the remainder as a path under
        /// that root. The first root giving either match wins. For example,
        /// Canvas/LoadingScreen/LoadingText resolves through root Canvas with
        /// Find("LoadingScreen/LoadingText").
        /// </summary>
        public static GameObject FindAny(string name)
        {
            foreach (GameObject root in Host.Roots())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                    if (t.name == name) return t.gameObject;
                if (name.StartsWith(root.name + "/"))
                {
                    Transform t = root.transform.Find(name.Substring(root.name.Length + 1));
                    if (t != null) return t.gameObject;
                }
            }
            return null;
        }

        // The object's active state and what its UI, audio, renderer and animator components hold.
        public static string Describe(string name)
        {
            // The line starts with the name, active state, tag, and world position and rotation,
            // then adds one clause per component in GetComponents order.
            GameObject go = FindAny(name);
            if (go == null) return name + ": not found";
            StringBuilder s = new StringBuilder();
            s.Append(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " tag=" + go.tag + " pos=" + go.transform.position + " rot=" + go.transform.eulerAngles);
            if (go.transform is RectTransform) s.Append(" anchored=" + ((RectTransform)go.transform).anchoredPosition);
            // The else-if chain gives each component at most one clause, from the first type that
            // matches. The fps clause reads the one static GUI.lastLabel, which holds the last
            // label any script drew. The final branch leaves out enabled MonoBehaviours, but lists
            // disabled ones and built-in Behaviours such as Camera or AudioListener with their
            // enabled flag.
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text) s.Append(" | text=\"" + ((Text)c).text + "\" color=" + ((Text)c).color);
                else if (c is Image) s.Append(" | image sprite=" + (((Image)c).sprite == null ? "none" : ((Image)c).sprite.name) + " color=" + ((Image)c).color);
                else if (c is Button) s.Append(" | button interactable=" + ((Button)c).interactable);
                else if (c is CanvasGroup) s.Append(" | canvasgroup alpha=" + ((CanvasGroup)c).alpha.ToString("F2") + " interactable=" + ((CanvasGroup)c).interactable);
                else if (c is Canvas) s.Append(" | canvas enabled=" + ((Canvas)c).enabled);
                else if (c is AudioSource)
                {
                    AudioSource au = (AudioSource)c;
                    s.Append(" | audio clip=" + (au.clip == null ? "none" : au.clip.name) + " volume=" + au.volume.ToString("F2") + " played=[" + string.Join(",", au.played) + "]");
                }
                else if (c is Renderer)
                {
                    // A LineRenderer also takes this branch and adds its start color. With no
                    // shared material, the material name and colors are left out.
                    Renderer r = (Renderer)c;
                    s.Append(" | renderer enabled=" + r.enabled + (r.sharedMaterial == null ? "" : " material=" + r.sharedMaterial.name) + (r is LineRenderer ? " line=" + ((LineRenderer)r).startColor : "") + " " + string.Join(" ", r.sharedMaterial == null ? new string[0] : r.sharedMaterial.Colors.Select(kv => kv.Key + "=" + kv.Value)));
                }
                else if (c is Animator)
                {
                    Animator an = (Animator)c;
                    s.Append(" | animator triggers=[" + string.Join(",", an.triggers) + "] " + string.Join(" ", an.parameters.Select(kv => kv.Key + "=" + kv.Value)));
                }
                else if (c is Light) s.Append(" | light intensity=" + ((Light)c).intensity.ToString("F2"));
                else if (c is FPSDisplay) s.Append(" | fps label=\"" + GUI.lastLabel + "\"");
                else if (c is Slider) s.Append(" | slider value=" + ((Slider)c).value.ToString("F2"));
                else if (c is Behaviour && !(c is MonoBehaviour && ((Behaviour)c).enabled)) s.Append(" | " + c.GetType().Name + " enabled=" + ((Behaviour)c).enabled);
            }
            return s.ToString();
        }
    }
}
