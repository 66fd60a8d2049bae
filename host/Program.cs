// The start: plays Unity's part. It builds the start menu scene, runs the frame loop and reads
// typed commands from standard input, one per line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            SceneBuilder.Install();
            EngineLoop.LoadNow(args.Length > 0 ? args[0] : "Armory");
            EngineLoop.Frame();
            string line;
            while (!EngineLoop.QuitRequested && (line = Console.In.ReadLine()) != null) {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") break;
                try {
                    Console.Out.Write(Run(line));
                } catch (Exception e) {
                    Console.Out.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
                }
            }
            Quit();
            return 0;
        }

        public static void Quit()
        {
            EngineLoop.SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
            // Requests sent at quit still reach the server, as they do when a phone closes the game.
            for (int i = 0; i < 500 && WWW.InFlight > 0; i++) {
                System.Threading.Thread.Sleep(10);
                EngineLoop.Frame();
            }
            EngineLoop.Frame();
        }

        /// <summary>Runs one typed command and returns what it prints.</summary>
        public static string Run(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            StringBuilder output = new StringBuilder();
            switch (parts[0]) {
                case "show":
                    if (rest.Length == 0) {
                        foreach (GameObject root in EngineLoop.Roots()) Show(root, 0, output);
                    } else {
                        Show(Find(rest), 0, output);
                    }
                    return output.ToString();
                case "click":
                    Click(Find(rest));
                    break;
                case "call":
                    Call(rest.Split(' '));
                    break;
                case "type":
                    string[] typed = rest.Split(new[] { ' ' }, 2);
                    GameObject typedInto = Find(typed[0]);
                    InputField field = typedInto.GetComponent<InputField>();
                    if (field == null) {
                        // A slider is moved to the value, as a finger drags it.
                        typedInto.GetComponent<Slider>().value = float.Parse(typed[1], CultureInfo.InvariantCulture);
                        break;
                    }
                    field.text = typed.Length > 1 ? typed[1] : "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "key":
                    Input.Press(rest, true);
                    break;
                case "mouse":
                    // The mouse's place on the screen, in pixels from the bottom left.
                    string[] xy = rest.Split(' ');
                    Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
                    break;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "";
                case "load":
                    Application.LoadLevel(rest);
                    break;
                default:
                    return "unknown command: " + parts[0] + "\n";
            }
            EngineLoop.Frame();
            return "";
        }

        public static void Wait(float seconds)
        {
            // Frames are paced in real time, so replies from servers arrive within the wait.
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.Step - 0.001));
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++) {
                EngineLoop.Frame();
                int ahead = (int)((i + 1) * Time.Step * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) System.Threading.Thread.Sleep(ahead);
            }
        }

        /// <summary>The first active object of that name, or of that path ("a/b").</summary>
        public static GameObject Find(string name)
        {
            return Find(name, false);
        }

        /// <summary>With includeInactive, an inactive object is found when no active one is.</summary>
        public static GameObject Find(string name, bool includeInactive)
        {
            string[] path = name.Split('/');
            GameObject inactive = null;
            foreach (GameObject go in EngineLoop.AllObjects()) {
                if (!go.activeInHierarchy) {
                    if (includeInactive && inactive == null && Matches(go, path)) inactive = go;
                    continue;
                }
                if (Matches(go, path)) return go;
            }
            if (inactive != null) return inactive;
            // A button may also be named by its label.
            foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>()) {
                Text label = button.GetComponentInChildren<Text>();
                if (label != null && label.text == name) return button.gameObject;
            }
            throw new ArgumentException("no active object named " + name);
        }

        private static bool Matches(GameObject go, string[] path)
        {
            Transform t = go.transform;
            int i = path.Length - 1;
            while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
            return i < 0;
        }

        private static void Show(GameObject go, int depth, StringBuilder output)
        {
            if (!go.activeInHierarchy) return;
            output.Append(new string(' ', depth * 2)).Append(go.name);
            foreach (Component c in go.GetComponents<Component>()) {
                if (c is Text) output.Append(" \"").Append(((Text)c).text.Replace("\n", "\\n")).Append('"');
                else if (c is InputField) output.Append(" [input \"").Append(((InputField)c).text).Append("\"]");
                else if (c is Button) output.Append(((Button)c).interactable ? " [button]" : " [button, disabled]");
                else if (c is Toggle) output.Append(((Toggle)c).isOn ? " [toggle on]" : " [toggle off]");
                else if (c is Slider) output.Append(" [slider ").Append(((Slider)c).value.ToString(CultureInfo.InvariantCulture)).Append(']');
                // An image by its sprite, its fill where it isn't full, its alpha while it fades;
                // a text or image switched off; a canvas group's alpha below 1.
                if (c is Graphic && !((Graphic)c).enabled) output.Append(" [off]");
                if (c is Image && ((Image)c).sprite != null) output.Append(" [sprite ").Append(((Image)c).sprite.name).Append(']');
                if (c is Image && ((Image)c).fillAmount < 1f) output.Append(" [fill ").Append(((Image)c).fillAmount.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
                if (c is Graphic && !(c is Text) && ((Graphic)c).color.a > 0f && ((Graphic)c).color.a < 1f) output.Append(" [alpha ").Append(((Graphic)c).color.a.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
                if (c is CanvasGroup && ((CanvasGroup)c).alpha < 1f) output.Append(" [alpha ").Append(((CanvasGroup)c).alpha.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
                // An effect's state: the decals drawn (their atlas rects), a colour fade's blend, the blur, a pushed bone.
                if (c is FastDecalsAtlasRenderer && ((FastDecalsAtlasRenderer)c).Decals.Count > 0) output.Append(" [decals ").Append(string.Join(",", ((FastDecalsAtlasRenderer)c).Decals.ConvertAll(d => d.rectIndex))).Append(']');
                if (c is AmplifyColorEffect && ((AmplifyColorEffect)c).enabled) output.Append(" [blend ").Append(((AmplifyColorEffect)c).BlendAmount.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
                if (c is CameraBlur && ((CameraBlur)c).isBlurActive()) output.Append(" [blur]");
                if (c is Rigidbody && ((Rigidbody)c).velocity != Vector3.zero) output.Append(" [velocity ").Append(((Rigidbody)c).velocity).Append(']');
                if (c is AudioSource && ((AudioSource)c).isPlaying) output.Append(" [playing]");
                // A mesh's vertex count, a mesh renderer switched off, the labels of the last OnGUI.
                if (c is MeshFilter && ((MeshFilter)c).sharedMesh != null) output.Append(" [mesh ").Append(((MeshFilter)c).sharedMesh.vertexCount).Append(']');
                if (c is MeshRenderer && !((MeshRenderer)c).enabled) output.Append(" [hidden]");
                if (c is MonoBehaviour) foreach (string label in GUI.LabelsOf(c)) output.Append(" [gui \"").Append(label).Append("\"]");
            }
            output.Append('\n');
            foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, output);
        }

        /// <summary>Presses the object as a finger would: down, up and click to the nearest handler.</summary>
        public static void Click(GameObject go)
        {
            PointerEventData data = new PointerEventData { pointerPress = go, pointerEnter = go, pressPosition = new Vector2(Screen.width / 2, Screen.height / 2) };
            data.position = data.pressPosition;
            Input.SetTouches(new Touch { fingerId = data.pointerId, position = data.position, phase = TouchPhase.Began });
            Send<IPointerDownHandler>(go, "OnPointerDown", h => h.OnPointerDown(data), data);
            EngineLoop.Frame();
            Input.SetTouches();
            Send<IPointerUpHandler>(go, "OnPointerUp", h => h.OnPointerUp(data), data);
            Send<IPointerClickHandler>(go, "OnPointerClick", h => h.OnPointerClick(data), data);
        }

        /// <summary>
        /// To the nearest object up the hierarchy that handles the event: by its handler interface,
        /// or by a method of that name that the scene wires to the event (an EventTrigger).
        /// </summary>
        private static void Send<T>(GameObject go, string wired, Action<T> action, PointerEventData data) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent) {
                bool handled = false;
                foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>()) {
                    if (!mb.isActiveAndEnabled) continue;
                    if (mb is T) {
                        action(mb as T);
                        handled = true;
                        continue;
                    }
                    MethodInfo m = mb.GetType().GetMethod(wired, new[] { typeof(PointerEventData) });
                    if (m != null) {
                        m.Invoke(mb, new object[] { data });
                        handled = true;
                    }
                }
                if (handled) return;
            }
        }

        /// <summary>call name Component.Method args: runs a handler that a scene would wire to a UI event.</summary>
        private static void Call(string[] words)
        {
            GameObject go = Find(words[0], true);
            string[] target = words[1].Split('.');
            Component component = null;
            foreach (Component c in go.GetComponents<Component>()) {
                if (c.GetType().Name == target[0]) component = c;
            }
            if (component == null) throw new ArgumentException(words[0] + " has no " + target[0]);
            int count = words.Length - 2;
            foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != target[1] || ps.Length != count) continue;
                object[] values = new object[count];
                for (int i = 0; i < count; i++) {
                    Type pt = ps[i].ParameterType;
                    string[] xyz = words[i + 2].Split(',');
                    values[i] = pt.IsEnum ? Enum.Parse(pt, words[i + 2], true)
                        : pt == typeof(Vector3) ? new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture))
                        : Convert.ChangeType(words[i + 2], pt, CultureInfo.InvariantCulture);
                }
                m.Invoke(component, values);
                return;
            }
            throw new ArgumentException(target[0] + " has no method " + target[1] + " with " + count + " arguments");
        }
    }
}
