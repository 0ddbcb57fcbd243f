// Stand-in for the Unity engine: blank placeholders for assets the repo does not have (prefabs, sprites,
// clips). A placeholder prefab carries the project MonoBehaviour named like it; its serialized fields of
// UnityEngine.Object types are filled with blank objects so window code runs.
// Serialized arrays on a placeholder:
//  - an array the code sizes itself (a field initializer such as `new T[6]`) keeps its size; each null
//    slot gets a blank of the element type (a Component or GameObject element: a child GameObject named
//    "<field>[<index>]" carrying it);
//  - an array the code leaves null gets as many entries as the prefab's file lists parts
//    "<field>[<index>]" for (below), else BlankArrayLength blank entries, as if the prefab had set that
//    many: blank objects for UnityEngine.Object elements, default values for structs and enums, ""
//    for strings.
// Lists are left empty, as Unity deserializes a list the prefab does not fill, unless the prefab's file
// lists parts for them (below). A field of a [Serializable] project class gets an instance whose fields
// are filled the same way.
// A prefab with a file at its path (Resources/<path>.json) is still a blank placeholder, plus the parts
// the file lists: {"child/path": ["Component", ...], ...}, each path under the prefab's root ("" is the
// root), with the listed components (project MonoBehaviours or engine components, by class name; an
// entry "Button.onClick=ConfirmWindow.OK" also wires the event to that public method of the named
// component in the prefab, or of a scene object, as the editor does; "MButton.param=2" sets a number,
// enum or text field (a private serialized one too) or property (of the root's behaviour too, listed
// under ""), "TaskItemChooseScrollView.window=TaskItemChooseWindow" a reference to that component of
// the part, else of the prefab, "MainWindow.circleAreaScenes=Dungeon2,Dungeon3" an array of
// comma-separated items; the entry "inactive" makes the part start switched off, as a template row
// does; "Prefab" makes the part a prefab asset that its fields refer to, outside the hierarchy;
// "tag=T", "layer=L" and "position=x,y" set the part's tag, layer and local place;
// "animationEnd=trigger:Method" is the animation event at the end of the state that trigger starts on
// the part's Animator).
// The parts are made first and get their components deepest first, before the root's behaviour; a
// field is then set to the listed part under its owner named like it (an array or list element:
// "<field>[<index>]") before a new blank is made. These are the parts of the editor's prefab that the
// code finds by name or reaches through a GameObject field, and a blank cannot guess.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    static class Placeholders
    {
        const int MaxDepth = 3;
        const int BlankArrayLength = 4;
        const string PrefabMark = "Prefab";
        const string Inactive = "inactive";
        static readonly string[] s_Settings = { "tag", "layer", "position", "animationEnd" };
        static readonly Dictionary<string, Type> s_Behaviours = new Dictionary<string, Type>();
        static readonly List<KeyValuePair<GameObject, string>> s_LayoutReferences = new List<KeyValuePair<GameObject, string>>();

        internal static GameObject MakePrefab(string name, string layout = null)
        {
            GameObject go = new GameObject(name, true);
            go.m_PlaceholderDepth = 0;
            List<KeyValuePair<GameObject, JsonElement>> parts = layout != null ? MakeParts(go, layout) : null;
            // An object reference the file sets gets no blank first.
            s_LayoutReferences.Clear();
            if (parts != null)
                foreach (KeyValuePair<GameObject, JsonElement> part in parts)
                    foreach (JsonElement c in part.Value.EnumerateArray())
                        if (c.GetString().Contains('=') && !IsSetting(c.GetString())) s_LayoutReferences.Add(new KeyValuePair<GameObject, string>(part.Key, c.GetString().Split('=')[0].Split('.')[1]));
            // The listed components first, the deepest parts' first, so that a field set to a part finds
            // its component there (also one of a subclass of its type); the wiring and values last, as
            // they may name the root's behaviour.
            if (parts != null)
                foreach (KeyValuePair<GameObject, JsonElement> part in parts.OrderByDescending(p => Depth(p.Key.m_Transform)))
                    foreach (JsonElement c in part.Value.EnumerateArray())
                        if (c.GetString() != Inactive && c.GetString() != PrefabMark && !IsSetting(c.GetString())) PartComponent(part.Key, c.GetString(), name);
            Type t = FindBehaviour(name);
            if (t != null && go.GetComponent(t) == null) go.AddComponent(t);
            if (parts != null)
                foreach (KeyValuePair<GameObject, JsonElement> part in parts)
                    foreach (JsonElement c in part.Value.EnumerateArray())
                    {
                        if (c.GetString() == Inactive)
                        {
                            part.Key.m_ActiveSelf = false;
                            continue;
                        }
                        if (c.GetString() == PrefabMark)
                        {
                            continue;
                        }
                        // "Component", "Component.event=Target.Method" (an editor-wired call) or
                        // "Component.field=value".
                        string[] wiring = c.GetString().Split('=');
                        if (IsSetting(c.GetString()))
                        {
                            Set(part.Key, wiring[0], wiring[1]);
                            continue;
                        }
                        string[] comp = wiring[0].Split('.');
                        Component added = PartComponent(part.Key, c.GetString(), name);
                        Type ct = added.GetType();
                        if (wiring.Length < 2) continue;
                        PropertyInfo p = ct.GetProperty(comp[1]);
                        FieldInfo f = p == null ? ct.GetField(comp[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                        Type mt = p != null ? p.PropertyType : f.FieldType;
                        if (typeof(Events.UnityEventBase).IsAssignableFrom(mt))
                        {
                            string[] call = wiring[1].Split('.');
                            Object target = FindIn(go, call[0]) ?? FindInScene(call[0]);
                            ((Events.UnityEventBase)(p != null ? p.GetValue(added) : f.GetValue(added))).AddPersistentCall(target, call[1]);
                            continue;
                        }
                        object value = typeof(Object).IsAssignableFrom(mt) ? FindIn(part.Key, wiring[1]) ?? FindIn(go, wiring[1]) : Value(mt, wiring[1]);
                        if (p != null) p.SetValue(added, value); else f.SetValue(added, value);
                    }
            // A part marked "Prefab" is a prefab asset that a field refers to, not a child.
            if (parts != null)
                foreach (KeyValuePair<GameObject, JsonElement> part in parts)
                    if (part.Value.EnumerateArray().Any(c => c.GetString() == PrefabMark))
                    {
                        part.Key.m_Asset = true;
                        part.Key.m_Transform.SetParent(null, false);
                    }
            s_LayoutReferences.Clear();
            return go;
        }

        static bool IsSetting(string entry)
        {
            return s_Settings.Contains(entry.Split('=')[0]);
        }

        static void Set(GameObject part, string setting, string value)
        {
            if (setting == "tag") part.tag = value;
            else if (setting == "layer") part.layer = LayerMask.NameToLayer(value);
            else if (setting == "position")
            {
                float[] xy = (float[])Value(typeof(float[]), value);
                part.m_Transform.localPosition = new Vector3(xy[0], xy[1], 0f);
            }
            else part.GetComponent<Animator>().m_EndEvents[value.Split(':')[0]] = value.Split(':')[1];
        }

        // A number, enum or text as written, or an array of comma-separated items.
        static object Value(Type type, string text)
        {
            if (type.IsArray)
            {
                string[] items = text.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(type.GetElementType(), items[i]), i);
                return array;
            }
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // The component an entry names, on the part (added if it is not there yet).
        static Component PartComponent(GameObject part, string entry, string prefab)
        {
            string type = entry.Split('=')[0].Split('.')[0];
            Type ct = FindComponent(type);
            if (ct == null) throw new ArgumentException("no component type " + type + " for a part of " + prefab);
            return part.GetComponent(ct) ?? part.AddComponent(ct);
        }

        internal static Object MakeAsset(Type type, string name, string layout = null)
        {
            if (type.IsAbstract || type.ContainsGenericParameters) return null;
            if (type == typeof(GameObject)) return MakePrefab(name, layout);
            if (typeof(Component).IsAssignableFrom(type)) { GameObject go = MakePrefab(name, layout); return go.GetComponent(type) ?? go.AddComponent(type); }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // The listed parts of a prefab's hierarchy, each with its list of component names.
        static List<KeyValuePair<GameObject, JsonElement>> MakeParts(GameObject root, string layout)
        {
            var parts = new List<KeyValuePair<GameObject, JsonElement>>();
            foreach (JsonProperty part in JsonDocument.Parse(layout).RootElement.EnumerateObject())
            {
                GameObject go = root;
                foreach (string step in part.Name.Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    Transform child = go.m_Transform.Find(step);
                    if (child == null)
                    {
                        GameObject made = new GameObject(step, true);
                        made.m_Transform.SetParent(go.m_Transform, false);
                        made.m_Asset = false;
                        child = made.m_Transform;
                    }
                    go = child.m_GameObject;
                    // A listed part (and each part on its path) is filled like a prefab's root.
                    go.m_PlaceholderDepth = 0;
                    go.m_LayoutPart = true;
                }
                parts.Add(new KeyValuePair<GameObject, JsonElement>(go, part.Value));
            }
            return parts;
        }

        // A project MonoBehaviour, else an engine component, of that class name.
        static Type FindComponent(string name)
        {
            Type t = FindBehaviour(name);
            if (t != null) return t;
            foreach (Type e in typeof(Object).Assembly.GetTypes())
                if (e.Name == name && typeof(Component).IsAssignableFrom(e) && !e.IsAbstract) return e;
            return null;
        }

        static Type FindBehaviour(string name)
        {
            Type found;
            if (s_Behaviours.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(Object).Assembly || a.IsDynamic) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                        found = t;
            }
            s_Behaviours[name] = found;
            return found;
        }

        // Fills the null serialized UnityEngine.Object, array, list and [Serializable] class fields of a
        // project component added to a placeholder.
        internal static void FillFields(Component c, int depth)
        {
            if (depth >= MaxDepth) return;
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                FillFields(c, t, c.m_GameObject, depth, 0);
        }

        static void FillFields(object target, Type t, GameObject owner, int depth, int nesting)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type ft = f.FieldType;
                if (!Cloner.IsSerializedField(f)) continue;
                if (ft.IsArray) { f.SetValue(target, FillArray((Array)f.GetValue(target), ft.GetElementType(), f.Name, owner, depth)); continue; }
                object value = f.GetValue(target);
                if (value == null)
                {
                    // As after Unity's deserialization, a serialized list is empty, not null.
                    if (ft.IsGenericType) { f.SetValue(target, FillList((IList)Activator.CreateInstance(ft), ft.GetGenericArguments()[0], f.Name, owner)); continue; }
                    if (typeof(Object).IsAssignableFrom(ft))
                    {
                        if (s_LayoutReferences.Exists(r => ReferenceEquals(r.Key, owner) && r.Value == f.Name)) continue;
                        Object blank = MakeBlank(ft, f.Name, owner, depth);
                        if (blank != null) f.SetValue(target, blank);
                        continue;
                    }
                    if (ft.IsValueType || ft == typeof(string) || ft.IsAbstract || ft.GetConstructor(Type.EmptyTypes) == null) continue;
                    f.SetValue(target, value = Activator.CreateInstance(ft));
                }
                if (!ft.IsValueType && ft.Assembly != typeof(Object).Assembly && !(value is string) && !(value is Object) && !(value is System.Collections.IList) && nesting < MaxDepth)
                    for (Type bt = ft; bt != null && bt != typeof(object); bt = bt.BaseType)
                        FillFields(value, bt, owner, depth, nesting + 1);
            }
        }

        static Array FillArray(Array arr, Type et, string name, GameObject owner, int depth)
        {
            if (arr == null)
            {
                // As many as the listed parts "<field>[<index>]", else BlankArrayLength.
                int listed = 0;
                while (FindPart(owner.m_Transform, name + "[" + listed + "]") != null) listed++;
                arr = Array.CreateInstance(et, listed > 0 ? listed : BlankArrayLength);
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr.GetValue(i) != null) continue;
                if (et == typeof(string)) arr.SetValue("", i);
                else if (typeof(Object).IsAssignableFrom(et)) arr.SetValue(MakeBlank(et, name + "[" + i + "]", owner, depth), i);
            }
            return arr;
        }

        static int Depth(Transform t)
        {
            int depth = 0;
            for (; t.m_Parent != null; t = t.m_Parent) depth++;
            return depth;
        }

        // A list of objects holds the listed parts "<field>[0]", "<field>[1]", ... under its owner, as far
        // as they go.
        static IList FillList(IList list, Type et, string name, GameObject owner)
        {
            if (et != typeof(GameObject) && !typeof(Component).IsAssignableFrom(et)) return list;
            for (GameObject part; (part = FindPart(owner.m_Transform, name + "[" + list.Count + "]")) != null; )
                list.Add(et == typeof(GameObject) ? part : (object)(part.GetComponent(et) ?? part.AddComponent(et)));
            return list;
        }

        static Object MakeBlank(Type ft, string name, GameObject owner, int depth)
        {
            if (ft == typeof(Object) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)
                || ft.IsAbstract || ft.ContainsGenericParameters) return null;
            if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
            {
                Object o = (Object)Activator.CreateInstance(ft, true);
                o.name = name;
                return o;
            }
            GameObject child = FindPart(owner.m_Transform, name);
            if (child == null)
            {
                child = new GameObject(name, true);
                child.m_PlaceholderDepth = depth + 1;
                child.m_Transform.SetParent(owner.m_Transform, false);
                child.m_Asset = false;
            }
            if (ft == typeof(GameObject)) return child;
            if (ft == typeof(Transform)) return child.m_Transform;
            return child.GetComponent(ft) ?? child.AddComponent(ft);
        }

        // A scene object's component of that class name (a manager the window's controls call).
        static Component FindInScene(string typeName)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
                foreach (Component c in go.m_Components)
                    if (c.GetType().Name == typeName) return c;
            return null;
        }

        // The component of that class name on go or under it, active or not.
        static Component FindIn(GameObject go, string typeName)
        {
            foreach (Component c in go.m_Components)
                if (c.GetType().Name == typeName) return c;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Component found = FindIn(child.m_GameObject, typeName);
                if (found != null) return found;
            }
            return null;
        }

        // A part listed in the prefab's file, under t and named so.
        static GameObject FindPart(Transform t, string name)
        {
            foreach (Transform child in t.m_Children)
            {
                if (child.m_GameObject.m_LayoutPart && child.m_GameObject.name == name) return child.m_GameObject;
                GameObject found = FindPart(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
