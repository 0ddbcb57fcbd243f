using System;
using System.Collections.Generic;
using Dungeon;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The scenes as the editor would have built them. Scene files do not exist here: when a scene is
    /// loaded (SceneManager.sceneLoaded) its objects are built from the lists below, each object as a
    /// blank prefab (Resources.Load of an asset that has no file), so the object fields the editor
    /// would have set get blank objects of their type.
    /// </summary>
    public static class Scenes
    {
        class Node
        {
            public readonly string name;
            public readonly Type[] components;
            public readonly Node[] children;

            public Node(string name, Type[] components, params Node[] children)
            {
                this.name = name;
                this.components = components;
                this.children = children;
            }
        }

        // Build index = dungeon id (MSceneManager loads the scene of a dungeon by its id); 0 is the
        // start scene that MGameManager.Restart reloads by name, 1 the town, 19 the match room.
        const int SceneCount = 20;
        const int TownScene = 1;
        const int MatchRoomScene = 19;

        // The start scene: everything under "Managers". MGameManager keeps its root alive across
        // scene loads (DontDestroyOnLoad), so what later scenes read through X.instance hangs here.
        //  - Managers: MonoSingleton<T> finds it by name; TaskManager sits there in advance so its
        //    Awake registers the task-init reply before anyone asks for tasks. MGameManager (dungeonObj,
        //    textPing) boots everything; UnityMainThreadDispatcher carries the socket thread's work
        //    (LoginWindow's login send) to the main thread.
        //  - MPlayerManager: localPlayer (LoginWindow, MainWindow, Player's town entry);
        //    otherIndicatorManager also sets OtherPlayerIndicatorManager.instance (MMonsterManager.LeaveDungeon).
        //  - MatchManager, MMonsterManager, PrefabManager, Main Camera (MCamera): read by the dungeon
        //    change into the town (MSceneManager.LeaveFight, Player.OnEnterDungeon).
        //  - BarrageManager and BarrageItemWindow (a window the scene holds, which nothing opens):
        //    the barrage chat, switched on and off on each dungeon change, shown over every scene.
        static readonly Node StartScene = new Node("Managers",
            new[] { typeof(MGameManager), typeof(UnityMainThreadDispatcher), typeof(TaskManager) },
            new Node("MPlayerManager", new[] { typeof(MPlayerManager) }),
            new Node("MatchManager", new[] { typeof(MatchManager) }),
            new Node("MMonsterManager", new[] { typeof(MMonsterManager) }),
            new Node("PrefabManager", new[] { typeof(PrefabManager) }),
            new Node("Main Camera", new[] { typeof(Camera), typeof(MCamera) }),
            new Node("BarrageManager", new[] { typeof(BarrageManager) }),
            new Node("BarrageItemWindow", new[] { typeof(BarrageItemWindow) }));

        // A fight dungeon: MMagicCircle finds "Grid" by name and reads its MapGenerator.
        static readonly Node FightDungeon = new Node("Grid", new[] { typeof(Grid), typeof(MapGenerator) });

        /// <summary>
        /// The root object of each scene part built so far.
        /// </summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();

        public static void Init()
        {
            Quit();
            for (int i = 0; i < SceneCount; i++)
            {
                SceneManager.BuildScenes.Add(SceneName(i));
            }
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>
        /// Forgets the scene list, so that a later start in the same process (tests) begins anew.
        /// </summary>
        public static void Quit()
        {
            SceneManager.BuildScenes.Clear();
            Roots.Clear();
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        static string SceneName(int buildIndex)
        {
            switch (buildIndex)
            {
                case 0: return "StartScene";
                case TownScene: return "Town";
                case MatchRoomScene: return "MatchRoom";
                default: return "Dungeon" + buildIndex;
            }
        }

        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.buildIndex == 0)
            {
                Build(StartScene);
            }
            else if (scene.buildIndex != TownScene && scene.buildIndex != MatchRoomScene)
            {
                Build(FightDungeon);
            }
        }

        static void Build(Node node)
        {
            // On a reload of the start scene its root is still there (DontDestroyOnLoad); it is not
            // built a second time.
            if (GameObject.Find(node.name) != null)
            {
                return;
            }
            var assets = new List<GameObject>();
            GameObject prefab = MakePrefab(node, assets);
            SetEditorValues(assets);
            // Instantiate points the references inside the prefab at the copies, then Awake/OnEnable
            // run on the whole tree, as on a scene load.
            GameObject go = Object.Instantiate(prefab);
            go.name = node.name;
            Roots.Add(go);
            foreach (GameObject asset in assets)
            {
                Resources.UnloadAsset(asset);
            }
            Object.DestroyImmediate(prefab);
        }

        static GameObject MakePrefab(Node node, List<GameObject> assets)
        {
            GameObject go = Resources.Load<GameObject>("scene/" + node.name);
            assets.Add(go);
            foreach (Type t in node.components)
            {
                if (go.GetComponent(t) == null)
                {
                    go.AddComponent(t);
                }
            }
            foreach (Node child in node.children)
            {
                MakePrefab(child, assets).transform.SetParent(go.transform, false);
            }
            return go;
        }

        // The values the scene sets that are not blank objects.
        static void SetEditorValues(List<GameObject> assets)
        {
            MPlayerManager players = Get<MPlayerManager>(assets);
            if (players != null)
            {
                Player local = players.localPlayer;
                local.isLocal = true;
                local.gameObject.tag = "LocalPlayer";
                local.gameObject.layer = LayerMask.NameToLayer("LocalPlayer");
                local.gameObject.AddComponent<CircleCollider2D>();
                local.gameObject.AddComponent<Rigidbody2D>();
                players.playerPrefab = Resources.Load<GameObject>("Player");

                // The other holders of the local player point at the same one.
                MatchManager match = Get<MatchManager>(assets);
                Object.DestroyImmediate(match.localPlayer.gameObject);
                match.localPlayer = local;
                match.playerPrefab = players.playerPrefab;
                Object.DestroyImmediate(players.otherIndicatorManager.localPlayer.gameObject);
                players.otherIndicatorManager.localPlayer = local;
            }
        }

        static T Get<T>(List<GameObject> assets) where T : Component
        {
            foreach (GameObject go in assets)
            {
                T c = go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }
    }
}
