using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The typed commands. A tap is delivered the way Unity's EventSystem delivers one to the object
    /// under the pointer: pointer down to the first object up the hierarchy that handles it, then
    /// pointer up to that object, then the click if the same object handles the click. An object in
    /// the world (no pointer handler) is pressed on the screen at its place instead, through Input,
    /// for the scripts that read the mouse themselves. A hold or drag lasts for frames; its end is
    /// delivered by BeforeFrame, which the frame loop calls before each frame.
    /// </summary>
    public static class Commands
    {
        // The end of a press or drag, and the frames it waits for.
        static Action s_Release;
        static int s_ReleaseFrames;

        // Delivers a due release; called before each frame.
        public static void BeforeFrame()
        {
            if (s_Release == null)
            {
                return;
            }
            if (s_ReleaseFrames > 0)
            {
                s_ReleaseFrames--;
                return;
            }
            Action release = s_Release;
            s_Release = null;
            release();
        }

        static int Later(float seconds, float frameTime, Action release)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            s_Release = release;
            s_ReleaseFrames = frames;
            return frames;
        }

        // Runs one line; returns the number of frames to run before the next line.
        public static int Run(string line, float frameTime)
        {
            string rest;
            string word = Split(line, out rest);
            try
            {
                switch (word)
                {
                    case "tap":
                        return Press(rest, 0f, frameTime);
                    case "hold":
                        {
                            int space = rest.LastIndexOf(' ');
                            float seconds;
                            if (space < 0 || !TryFloat(rest.Substring(space + 1), out seconds))
                            {
                                Console.WriteLine("hold <name> <seconds>");
                                break;
                            }
                            return Press(rest.Substring(0, space).Trim(), seconds, frameTime);
                        }
                    case "drag":
                        {
                            string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            float dx = 0f, dy = 0f, seconds = 0f;
                            if (parts.Length != 4 || !TryFloat(parts[1], out dx) || !TryFloat(parts[2], out dy) || !TryFloat(parts[3], out seconds))
                            {
                                Console.WriteLine("drag <name> <dx> <dy> <seconds>");
                                break;
                            }
                            return Drag(parts[0], new Vector2(dx, dy), seconds, frameTime);
                        }
                    case "type":
                        {
                            string text;
                            string name = Split(rest, out text);
                            GameObject go = Find(name);
                            InputField input = go != null ? go.GetComponent<InputField>() : null;
                            if (input == null)
                            {
                                Console.WriteLine("no InputField " + name);
                                break;
                            }
                            input.text = text;
                            break;
                        }
                    case "choose":
                        {
                            int space = rest.LastIndexOf(' ');
                            int index;
                            if (space < 0 || !int.TryParse(rest.Substring(space + 1), out index))
                            {
                                Console.WriteLine("choose <name> <index>");
                                break;
                            }
                            string name = rest.Substring(0, space).Trim();
                            GameObject go = Find(name);
                            Dropdown drop = go != null ? go.GetComponent<Dropdown>() : null;
                            if (drop == null)
                            {
                                Console.WriteLine("no Dropdown " + name);
                                break;
                            }
                            drop.value = index;
                            break;
                        }
                    case "wait":
                        {
                            float seconds;
                            if (!TryFloat(rest, out seconds))
                            {
                                Console.WriteLine("wait <seconds>");
                                break;
                            }
                            return (int)Math.Round(seconds / frameTime);
                        }
                    case "show":
                        Show(rest);
                        break;
                    default:
                        Console.WriteLine("unknown command: " + line);
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return 0;
        }

        static string Split(string s, out string rest)
        {
            s = s.Trim();
            int space = s.IndexOf(' ');
            if (space < 0)
            {
                rest = "";
                return s;
            }
            rest = s.Substring(space + 1).Trim();
            return s.Substring(0, space);
        }

        static bool TryFloat(string s, out float value)
        {
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        static PointerEventData Pointer(GameObject target)
        {
            var data = new PointerEventData();
            data.button = PointerEventData.InputButton.Left;
            data.clickCount = 1;
            data.position = target.transform.position;
            data.pressPosition = data.position;
            return data;
        }

        // Pointer down to the first object up from target that takes it; returns that object, or null.
        static GameObject PointerDown(GameObject target, PointerEventData data)
        {
            GameObject pressed = Handler<IPointerDownHandler>(target);
            if (pressed != null)
            {
                Execute<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
            }
            return pressed;
        }

        // A tap (seconds 0) or a press held for seconds; returns the frames it lasts.
        static int Press(string name, float seconds, float frameTime)
        {
            GameObject target = Find(name);
            if (target == null)
            {
                Console.WriteLine("no active object " + name);
                return 0;
            }
            PointerEventData data = Pointer(target);
            GameObject pressed = PointerDown(target, data) ?? Handler<IPointerClickHandler>(target);
            if (pressed == null)
            {
                return PressOnScreen(target, seconds, frameTime);
            }
            data.pointerPress = pressed;
            Action release = () =>
            {
                Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
                if (Handler<IPointerClickHandler>(target) == pressed)
                {
                    Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
                }
            };
            if (seconds <= 0f)
            {
                release();
                return 0;
            }
            return Later(seconds, frameTime, release);
        }

        // The mouse button goes down over the object's place on the screen (the main camera's view)
        // for at least one frame, then up.
        static int PressOnScreen(GameObject target, float seconds, float frameTime)
        {
            GameObject cameraObject = GameObject.FindWithTag("MainCamera");
            Collider2D collider = target.GetComponent<Collider2D>();
            if (cameraObject == null || collider == null)
            {
                Console.WriteLine("nothing on " + target.name + " takes a tap");
                return 0;
            }
            Input.mousePosition = cameraObject.GetComponent<Camera>().WorldToScreenPoint(target.transform.position);
            Input.MouseButtonsDown.Add(0);
            Input.MouseButtonsHeld.Add(0);
            return Later(seconds, frameTime, () =>
            {
                Input.MouseButtonsHeld.Remove(0);
                Input.MouseButtonsUp.Add(0);
            });
        }

        // Presses the object, begins a drag on it, moves the pointer by offset at once and lets go
        // after the seconds (pointer up, then the drag's end), as the EventSystem orders them.
        static int Drag(string name, Vector2 offset, float seconds, float frameTime)
        {
            GameObject target = Find(name);
            GameObject dragged = target != null ? Handler<IBeginDragHandler>(target) : null;
            if (dragged == null)
            {
                Console.WriteLine("nothing to drag: " + name);
                return 0;
            }
            PointerEventData data = Pointer(target);
            GameObject pressed = PointerDown(target, data);
            data.pointerDrag = dragged;
            Execute<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
            data.position += offset;
            Execute<IDragHandler>(dragged, h => h.OnDrag(data));
            return Later(seconds, frameTime, () =>
            {
                if (pressed != null)
                {
                    Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
                }
                Execute<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
            });
        }

        // The first object from go up to the root with an enabled handler of T.
        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> call)
        {
            foreach (T h in Handlers<T>(go))
            {
                call(h);
            }
        }

        // The enabled components of go itself that implement T.
        static List<T> Handlers<T>(GameObject go)
        {
            var list = new List<T>();
            foreach (T h in go.transform.GetComponentsInChildren<T>())
            {
                Component c = h as Component;
                Behaviour b = h as Behaviour;
                if (c.gameObject == go && (b == null || b.isActiveAndEnabled))
                {
                    list.Add(h);
                }
            }
            return list;
        }

        // The open windows: the active windows the scenes hold (nothing opens them), then those under the
        // UI root, the last one drawn on top.
        static List<GameObject> Windows()
        {
            var list = new List<GameObject>();
            var roots = new List<GameObject>(Scenes.Roots);
            roots.Add(UIMixedManager.s_UIManagerGo);
            foreach (GameObject root in roots)
            {
                if (root == null)
                {
                    continue;
                }
                foreach (Transform t in root.transform)
                {
                    if (t.gameObject.activeInHierarchy && t.GetComponent<UIWindowBase>() != null)
                    {
                        list.Add(t.gameObject);
                    }
                }
            }
            return list;
        }

        // By name or by a path ending ("a/b"), with "#n" after it the n-th such object (from 0, in the
        // order show lists them): in the open windows from the top one down, then in the whole scene.
        static GameObject Find(string name)
        {
            int skip;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out skip))
            {
                name = name.Substring(0, hash);
            }
            else
            {
                skip = 0;
            }
            List<GameObject> windows = Windows();
            for (int i = windows.Count - 1; i >= 0; i--)
            {
                GameObject found = FindUnder(windows[i].transform, name.Split('/'), ref skip);
                if (found != null)
                {
                    return found;
                }
            }
            return GameObject.Find(name);
        }

        static GameObject FindUnder(Transform t, string[] path, ref int skip)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (PathEndsWith(t, path) && skip-- == 0)
            {
                return t.gameObject;
            }
            foreach (Transform child in t)
            {
                GameObject found = FindUnder(child, path, ref skip);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static bool PathEndsWith(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.name != path[i])
                {
                    return false;
                }
            }
            return true;
        }

        // The open windows, or the object of that name (one outside the windows too, as MGameManager's textPing).
        static void Show(string name)
        {
            List<GameObject> windows = name.Length > 0 ? new List<GameObject> { Find(name) } : Windows();
            if (windows.Count == 0 || windows[0] == null)
            {
                Console.WriteLine(name.Length > 0 ? "no active object " + name : "(no open window)");
                return;
            }
            foreach (GameObject w in windows)
            {
                Console.WriteLine(w.name + Describe(w));
                Dump(w.transform, 1);
            }
        }

        // Every active object that shows a text or takes input, nested under the one above it.
        static void Dump(Transform t, int depth)
        {
            foreach (Transform child in t)
            {
                if (!child.gameObject.activeInHierarchy)
                {
                    continue;
                }
                string line = Describe(child.gameObject);
                if (line != null)
                {
                    Console.WriteLine(new string(' ', depth * 2) + child.name + line);
                    Dump(child, depth + 1);
                }
                else
                {
                    Dump(child, depth);
                }
            }
        }

        static string Describe(GameObject go)
        {
            string s = "";
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                s += " \"" + text.text + "\"";
            }
            InputField input = go.GetComponent<InputField>();
            if (input != null)
            {
                s += " [input] \"" + input.text + "\"";
            }
            Dropdown drop = go.GetComponent<Dropdown>();
            if (drop != null)
            {
                string option = drop.value < drop.options.Count ? drop.options[drop.value].text : "";
                s += " [dropdown " + drop.value + ": " + option + "]";
            }
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null)
            {
                s += audio.isPlaying ? " [playing]" : " [stopped]";
            }
            Toggle toggle = go.GetComponent<Toggle>();
            Button button = go.GetComponent<Button>();
            if (toggle != null)
            {
                s += toggle.isOn ? " [toggle, on]" : " [toggle, off]";
            }
            else if (button != null)
            {
                s += button.interactable ? " [button]" : " [button, off]";
            }
            else if (Handler<IPointerClickHandler>(go) == go || Handler<IPointerDownHandler>(go) == go)
            {
                s += " [tap]";
            }
            return s.Length > 0 ? s : null;
        }
    }
}
