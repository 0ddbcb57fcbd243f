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
    /// pointer up to that object, then the click if the same object handles the click.
    /// </summary>
    public static class Commands
    {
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
                        Tap(rest);
                        break;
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
                            if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                            {
                                Console.WriteLine("wait <seconds>");
                                break;
                            }
                            return (int)Math.Round(seconds / frameTime);
                        }
                    case "show":
                        Show();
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

        static void Tap(string name)
        {
            GameObject target = Find(name);
            if (target == null)
            {
                Console.WriteLine("no active object " + name);
                return;
            }
            var data = new PointerEventData();
            data.button = PointerEventData.InputButton.Left;
            data.clickCount = 1;
            data.position = target.transform.position;
            data.pressPosition = data.position;

            GameObject pressed = Handler<IPointerDownHandler>(target);
            if (pressed != null)
            {
                Execute<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
            }
            else
            {
                pressed = Handler<IPointerClickHandler>(target);
            }
            if (pressed == null)
            {
                Console.WriteLine("nothing on " + name + " takes a tap");
                return;
            }
            data.pointerPress = pressed;
            Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            if (Handler<IPointerClickHandler>(target) == pressed)
            {
                Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
            }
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

        // The open windows: the active windows under the UI root, the last one drawn on top.
        static List<GameObject> Windows()
        {
            var list = new List<GameObject>();
            GameObject root = UIMixedManager.s_UIManagerGo;
            if (root == null)
            {
                return list;
            }
            foreach (Transform t in root.transform)
            {
                if (t.gameObject.activeInHierarchy && t.GetComponent<UIWindowBase>() != null)
                {
                    list.Add(t.gameObject);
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

        static void Show()
        {
            List<GameObject> windows = Windows();
            if (windows.Count == 0)
            {
                Console.WriteLine("(no open window)");
            }
            foreach (GameObject w in windows)
            {
                Console.WriteLine(w.name);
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
            Button button = go.GetComponent<Button>();
            if (button != null)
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
