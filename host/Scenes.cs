using System;
using System.Collections.Generic;
using System.Reflection;
using Dungeon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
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
            // The values the editor sets on this object (position, layer, fields), applied to the
            // prefab before it is instantiated.
            public Action<GameObject> setup;

            public Node(string name, Type[] components, params Node[] children)
            {
                this.name = name;
                this.components = components;
                this.children = children;
            }
        }

        // Build index = dungeon id (MSceneManager loads the scene of a dungeon by its id); 0 is the
        // start scene that MGameManager.Restart reloads by name, 1 the town, 2 the boss dungeon, 19
        // the match room.
        const int SceneCount = 20;
        const int TownScene = 1;
        const int MatchRoomScene = 19;
        const int BossDungeon = 2;
        const int TutorialDungeon = 4;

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
        //  - RankingDungeonManager: opens the rank dungeon's count-down window (RankDungeonWindow reads
        //    its instance).
        //  - BarrageManager and BarrageItemWindow (a window the scene holds, which nothing opens):
        //    the barrage chat, switched on and off on each dungeon change, shown over every scene.
        //  - MainWeaponManager: the weapons' live energy, read by the item details and the repair dock.
        //  - DropItemsManager: the notices of picked drops, one DropInfoWindow every 2 seconds.
        static readonly Node StartScene = new Node("Managers",
            new[] { typeof(MGameManager), typeof(UnityMainThreadDispatcher), typeof(TaskManager) },
            new Node("MPlayerManager", new[] { typeof(MPlayerManager) }),
            new Node("MatchManager", new[] { typeof(MatchManager) }),
            new Node("RankingDungeonManager", new[] { typeof(RankingDungeonManager) }),
            new Node("MMonsterManager", new[] { typeof(MMonsterManager) }),
            new Node("PrefabManager", new[] { typeof(PrefabManager) }),
            new Node("MAudioManager", new[] { typeof(MAudioManager), typeof(AudioSource) }),
            new Node("BarrageManager", new[] { typeof(BarrageManager) }),
            new Node("BarrageItemWindow", new[] { typeof(BarrageItemWindow) }),
            new Node("MainWeaponManager", new[] { typeof(MainWeaponManager) }),
            new Node("DropItemsManager", new[] { typeof(DropItemsManager) }),
            new Node("Main Camera", new[] { typeof(Camera), typeof(MCamera) }));

        // The town (dungeon 1). The player enters at (0, 0), inside walls around x -8..8, y -5..5.
        //  - Buildings (BuildingButton, tapped; hit test on the Default layer) along the top; the
        //    four task NPCs, which TaskLobbyController spawns for the server's tasks, along the bottom.
        //  - Portal: walking in opens the dungeon selection (ColliderUiBase); the GM table below the
        //    start opens GMWindow the same way.
        //  - Storage chest and enhance anvil left and right of the start switch MainWindow's action
        //    button while the player stands by them (ColliderUiChangeButton).
        //  - The repair dock (WeaponRecoverSlotManager and its nine slots) at the left wall.
        static readonly Node[] Town =
        {
            new Node("Walls", new[] { typeof(Tilemap), typeof(TilemapCollider2D) }) { setup = BuildWalls },
            Building("Forging", BuildingType.Forging, -7f, 4f),
            Building("Storage", BuildingType.Storage, -5f, 4f),
            Building("Costume", BuildingType.Costume, -3f, 4f),
            Building("BlackMarket", BuildingType.BlackMarket, 3f, 4f),
            Building("MailBox", BuildingType.MailBox, 5f, 4f),
            Building("Ranking", BuildingType.Ranking, 7f, 4f),
            Opener("Portal", "DungeonSelectionMainWindow", 0f, 3.5f),
            Opener("GMTable", "GMWindow", 0f, -3.5f),
            Action("StorageChest", ButtonCommand.Storage, -3.5f, 0f),
            Action("EnhanceAnvil", ButtonCommand.WeaponEnhance, 3.5f, 0f),
            new Node("RepairDock", new[] { typeof(WeaponRecoverSlotManager) }) { setup = BuildDock },
            new Node("TaskLobby", new[] { typeof(TaskLobbyController) }) { setup = BuildTaskLobby },
        };

        // A fight dungeon: MMagicCircle finds "Grid" by name and reads its MapGenerator, which builds
        // the map from the area prefabs the editor lists on it.
        static readonly Node FightDungeon = new Node("Grid", new[] { typeof(Grid), typeof(MapGenerator) }) { setup = BuildGrid };

        // The boss dungeon's way out to the town, below the start.
        static readonly Node BossExit = new Node("ExitPortal", new[] { typeof(MDungeonEntry), typeof(CircleCollider2D) })
        {
            setup = go => go.transform.position = new Vector3(0f, -3f)
        };

        // The tutorial's static dungeon (4), walked upward from the start: TutorialController finds its
        // doors and the circle by name and tells the rows of its trigger tiles by where the player
        // touches them: y 5 the first room (below 6), y 11 the second (below 12), y 21 on the left the
        // circle (above 20). A treasure box in the second room; the exit (TutorialEntry) at the top.
        static readonly Node Tutorial = new Node("Tutorial", new[] { typeof(TutorialController), typeof(Tilemap), typeof(TilemapCollider2D) },
            new Node("room1", new Type[0]), new Node("room2", new Type[0]), new Node("circle", new Type[0]),
            new Node("TreasureBox", new Type[0]) { setup = go => go.transform.position = new Vector3(0f, 15f) },
            new Node("Exit", new[] { typeof(TutorialEntry), typeof(CircleCollider2D) }) { setup = go => go.transform.position = new Vector3(0f, 26f) })
        {
            setup = BuildTutorial
        };

        // Half the side of a dungeon area: areas are 8x8 cells, centred on their place.
        const float HalfArea = 4f;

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
            else if (scene.buildIndex == TownScene)
            {
                foreach (Node node in Town)
                {
                    Build(node);
                }
            }
            else if (scene.buildIndex == TutorialDungeon)
            {
                Build(Tutorial);
            }
            else if (scene.buildIndex != MatchRoomScene)
            {
                Build(FightDungeon);
                if (scene.buildIndex == BossDungeon)
                {
                    Build(BossExit);
                }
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
            if (node.setup != null)
            {
                node.setup(go);
            }
            return go;
        }

        static Node Building(string name, BuildingType type, float x, float y)
        {
            return new Node(name, new[] { typeof(BuildingButton), typeof(CircleCollider2D) })
            {
                setup = go => SetBuilding(go, go.GetComponent<BuildingButton>(), type, new Vector3(x, y))
            };
        }

        // A tap target in the world: its collider on the layer its hit test looks at.
        static void SetBuilding(GameObject go, BuildingButton button, BuildingType type, Vector3 position)
        {
            go.transform.position = position;
            go.GetComponent<CircleCollider2D>().radius = 0.8f;
            button.hitLayer = LayerMask.GetMask("Default");
            button.butonType = type;
        }

        static Node Opener(string name, string window, float x, float y)
        {
            return new Node(name, new[] { typeof(ColliderUiBase), typeof(CircleCollider2D) })
            {
                setup = go =>
                {
                    go.transform.position = new Vector3(x, y);
                    go.GetComponent<ColliderUiBase>().windowName = window;
                }
            };
        }

        static Node Action(string name, ButtonCommand command, float x, float y)
        {
            return new Node(name, new[] { typeof(ColliderUiChangeButton), typeof(CircleCollider2D) })
            {
                setup = go =>
                {
                    go.transform.position = new Vector3(x, y);
                    go.GetComponent<ColliderUiChangeButton>().buttonCommand = command;
                }
            };
        }

        // The area prefabs: one open area for every set of two or more exits (bit d-1 of the mask is
        // exit direction d), and a normal and a big closed area for each single exit; the big one holds
        // the magic circle, an open one a treasure box of tier 1. Each has the "MiniMap" child AreaObject
        // shows on entry.
        static void BuildGrid(GameObject go)
        {
            MapGenerator generator = go.GetComponent<MapGenerator>();
            generator.tileLeftBottom = new Vector2(-HalfArea, -HalfArea);
            generator.tileRightTop = new Vector2(HalfArea, HalfArea);
            for (int mask = 1; mask < 16; mask++)
            {
                var exits = new List<AREA_DIRECTION>();
                for (int d = 1; d <= 4; d++)
                {
                    if ((mask & (1 << (d - 1))) != 0)
                    {
                        exits.Add((AREA_DIRECTION)d);
                    }
                }
                AREA_TYPE[] types = exits.Count > 1 ? new[] { AREA_TYPE.OPEN_NORMAL } : new[] { AREA_TYPE.CLOSE_NORMAL, AREA_TYPE.CLOSE_BIG };
                foreach (AREA_TYPE type in types)
                {
                    generator.allAreaPrefabList.Add(Area(type + "_" + mask, type, exits, generator.allAreaPrefabList.Count + 1));
                }
            }
        }

        static AreaObject Area(string name, AREA_TYPE type, List<AREA_DIRECTION> exits, int id)
        {
            GameObject go = Resources.Load<GameObject>("scene/" + name);
            // The prefab outlives the scene's build, as the town's NPC prefabs do.
            Resources.UnloadAsset(go);
            AreaObject area = go.AddComponent<AreaObject>();
            area.areaId = id;
            area.areaType = type;
            area.jointDataList = exits.ConvertAll(d => new JointData(d, null));
            area.localLeftBottom = new Vector2(-HalfArea, -HalfArea);
            area.localRightTop = new Vector2(HalfArea, HalfArea);
            area.cellHalfNumberWidth = area.cellHalfNumberHeight = HalfArea;
            Child(go, "MiniMap");
            if (type == AREA_TYPE.OPEN_NORMAL)
            {
                GameObject box = Resources.Load<GameObject>("scene/TreasureBox");
                Resources.UnloadAsset(box);
                box.transform.SetParent(go.transform, false);
            }
            if (type == AREA_TYPE.CLOSE_BIG)
            {
                GameObject circle = Child(go, "MagicCircle", typeof(CircleCollider2D), typeof(MMagicCircle));
                GameObject miniMap = Child(circle, "CircleMiniMap", typeof(SpriteRenderer), typeof(MagicCircleMiniMap));
                miniMap.GetComponent<MagicCircleMiniMap>().triggerCircle = Resources.Load<Sprite>("scene/triggerCircle");
            }
            return area;
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            foreach (Type t in components)
            {
                go.AddComponent(t);
            }
            return go;
        }

        static void BuildTutorial(GameObject go)
        {
            Tilemap map = go.GetComponent<Tilemap>();
            var tile = new TileBase();
            for (int x = -3; x <= 3; x++)
            {
                map.SetTile(new Vector3Int(x, 5, 0), tile);
                map.SetTile(new Vector3Int(x, 11, 0), tile);
            }
            for (int x = -4; x <= -1; x++)
            {
                map.SetTile(new Vector3Int(x, 21, 0), tile);
            }
        }

        static void BuildWalls(GameObject go)
        {
            go.layer = LayerMask.NameToLayer("Wall");
            Tilemap map = go.GetComponent<Tilemap>();
            var tile = new TileBase();
            for (int x = -9; x <= 8; x++)
            {
                map.SetTile(new Vector3Int(x, -6, 0), tile);
                map.SetTile(new Vector3Int(x, 5, 0), tile);
            }
            for (int y = -5; y <= 4; y++)
            {
                map.SetTile(new Vector3Int(-9, y, 0), tile);
                map.SetTile(new Vector3Int(8, y, 0), tile);
            }
        }

        // Nine slots in three rows by the left wall; each shows its count-down on a TextMesh child.
        static void BuildDock(GameObject go)
        {
            WeaponRecoverSlot[] slots = go.GetComponent<WeaponRecoverSlotManager>().slots;
            for (int i = 0; i < slots.Length; i++)
            {
                GameObject slot = slots[i].gameObject;
                slot.AddComponent<CircleCollider2D>();
                slot.AddComponent<Animator>();
                new GameObject("time", typeof(MeshRenderer), typeof(TextMesh)).transform.SetParent(slot.transform, false);
                slots[i].index = i;
                SetBuilding(slot, slots[i], BuildingType.Forging, new Vector3(-7.5f + i % 3, 1f - i / 3));
                slot.GetComponent<CircleCollider2D>().radius = 0.4f;
            }
        }

        // The NPC prefabs (a TaskNpc that is a building tapped for its task window) and their places.
        static void BuildTaskLobby(GameObject go)
        {
            TaskLobbyController lobby = go.GetComponent<TaskLobbyController>();
            BuildingType[] types = { BuildingType.NpcTask1, BuildingType.NpcTask2, BuildingType.NpcTask3, BuildingType.NpcTaskSpecial };
            float[] xs = { -6f, -4f, 4f, 6f };
            lobby.root = go.transform;
            lobby.positions = new Transform[types.Length];
            lobby.prefabNpc = new GameObject[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                var place = new GameObject("position" + i);
                place.transform.SetParent(go.transform, false);
                place.transform.position = new Vector3(xs[i], -4f);
                lobby.positions[i] = place.transform;

                GameObject npc = Resources.Load<GameObject>("scene/" + types[i]);
                npc.AddComponent<TaskNpc>();
                npc.AddComponent<CircleCollider2D>();
                SetBuilding(npc, npc.AddComponent<BuildingButton>(), types[i], Vector3.zero);
                lobby.prefabNpc[i] = npc;
                // The prefab outlives the scene's build; a later load of the town makes its own.
                Resources.UnloadAsset(npc);
            }
        }

        // The values the scene sets that are not blank objects.
        static void SetEditorValues(List<GameObject> assets)
        {
            Camera camera = Get<Camera>(assets);
            if (camera != null)
            {
                camera.gameObject.tag = "MainCamera";
                typeof(MCamera).GetField("wallLayer", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(camera.GetComponent<MCamera>(), (LayerMask)LayerMask.GetMask("Wall"));
            }
            MPlayerManager players = Get<MPlayerManager>(assets);
            if (players != null)
            {
                Player local = players.localPlayer;
                local.isLocal = true;
                local.obstacalLayer = LayerMask.GetMask("Wall", "Obstacle");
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
