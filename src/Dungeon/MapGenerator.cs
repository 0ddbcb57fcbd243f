/*
 * Builds a dungeon map out of area prefabs once the server sends the dungeon info. Awake picks the
 * scene's default monster area IDs, and Start registers the server handlers before requesting that
 * info. OnDungeonInfo sets the target counts, then calls Init, then Clear, then starts
 * GenerateMapRandomly. Generation runs in stages: a breadth-first pass of open areas grows from
 * one starting area, a second pass seals the joints still left open, and FixCloseArea retries with
 * Seed+1 until enough closed areas exist. FixCloseArea then turns normal closed areas into big
 * ones and gives magic circle IDs. All stages share generatedTileMap (grid cell to owning area)
 * for overlap and neighbour checks, and generatedList, which is finally sent to the server.
 */
namespace Dungeon {
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.Tilemaps;
    using System.Linq;
    using System;
    using UnityEngine.SceneManagement;
    using MConfig;

    public class MapGenerator : DungeonBase {

        //亂數種子
        public int Seed;
        //開放區域機率
        public OpenAreaProbability openAreaProbability;
        //所有區域Prefab List
        public List<AreaObject> allAreaPrefabList;
		/// <summary>
		/// Scales the open-area budget from the closed-area total. For example, 3 normal plus 2 big
		/// closed areas with areaScale 2 gives 10 open areas.
		/// </summary>
		[Range(1, 3)]
		public int areaScale = 2;
        //所有區域Prefab 腳本 List
        private List<AreaObject> allAreaPrefabScriptList;
        //開放區域數量
        public OpenAreaData openAreaNumber;
        //封閉區域數量
        public CloseAreaData desiredCloseAreaNumber;
        /// <summary>
        /// Counts what was actually produced, as opposed to desiredCloseAreaNumber. Clear zeroes
        /// it, the close pass raises its big count, CalculateCloseData recounts it from
        /// generatedList, and the big-area conversion in FixCloseArea moves one unit from normal to
        /// big per converted area.
        /// </summary>
        public CloseAreaData generatedCloseAreaNumber;
        //開始生成次數
        public int generatedCount;

        /// <summary>
        /// Corner of one area's footprint relative to an area position. CheckOverlap and
        /// InitSideList add a candidate position to this and tileRightTop to get the cell rectangle
        /// the new area would cover.
        /// </summary>
        public Vector2 tileLeftBottom;
        /// <summary>
        /// Upper bound of that rectangle. The scanning loops treat it as exclusive, so cells are
        /// visited from tileLeftBottom up to but not including this corner.
        /// </summary>
        public Vector2 tileRightTop;

        /// <summary>
        /// Read from this GameObject in Init. Its cellSize is the step used by every scan over
        /// generatedTileMap keys, so Init must run before any generation.
        /// </summary>
        [SerializeField()]
        private Grid grid;

        //開放區域Prefab List
        [SerializeField()]
        private List<AreaObject> openPrefabAreaObjectList;
        //封閉區域Prefab List
        [SerializeField()]
        private List<AreaObject> closePrefabAreaObjectList;
        //封閉區域Prefab Dictionary
        private Dictionary<AREA_DIRECTION, List<AreaObject>> closePrefabAreaObjectDic;
        //大封閉區域Prefab Dictionary
        private Dictionary<AREA_DIRECTION, List<AreaObject>> closeBigPrefabAreaObjectDic;

        //已生成List
        private List<GameObject> generatedList;
        //已生成大封閉區域List
        private List<GameObject> generatedBigCloseList;
        //已生成Map
        private Dictionary<Vector2, GameObject> generatedTileMap;

        //魔法陣ID
        public List<int> monsterAreaIDs;
        //魔法陣目前啟動數量
        public int circleAreaCount;
        //是否總是大封閉
        public bool isAlwaysBigClose;
        
        public string[] characterLayers = new string[] { "LocalPlayer", "OtherPlayer" };
        
        /// <summary>
        /// Config.dungeon is indexed by the active scene's build index, so each scene needs an
        /// entry there. OnDungeonInfo may later replace these IDs with the rank list.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            var buildIndex = SceneManager.GetActiveScene().buildIndex;
			monsterAreaIDs = MConfig.Config.dungeon[buildIndex].monster_area_ids;
		}

		/// <summary>
		/// Both handlers are registered before the request goes out, so the reply to MPtDungeonInfo
		/// finds OnDungeonInfo already in place.
		/// </summary>
		void Start() {
            RegisterMsg((int)ProtoID.MSG_DUNGEON_INFO, OnDungeonInfo);
            RegisterMsg((int)ProtoID.MSG_ACTIVE_MAGICAL_CIRCLE, OnActiveMagicalCircle);
			
			MPtDungeonInfo.Send(MProtocolManager.SendByteBuffer);
		}

        /// <summary>
        /// Sorts the prefabs by joint count: more than one joint makes an open area, exactly one
        /// makes a closed area, and prefabs with no joints fall in neither list. Each closed prefab
        /// is also filed under the direction of its single joint, so GetAreaPrefabScriptRandomly
        /// can ask for "closed prefabs facing BOTTOM". The tracking collections are replaced with
        /// empty ones, which forgets any areas recorded earlier.
        /// </summary>
        public void Init()
        {
            // The grid is fetched before the early return, so cellSize is available even when
            // there are no prefabs.
            grid = GetComponent<Grid>();

            // With no prefabs, nothing below runs. The prefab lists and tracking collections then
            // keep whatever they held before, or stay null.
            if (allAreaPrefabList == null || allAreaPrefabList.Count == 0) {
                return;
            }
            //
            allAreaPrefabScriptList = new List<AreaObject>();
            allAreaPrefabList.ForEach(prefab => {
                allAreaPrefabScriptList.Add(prefab.GetComponent<AreaObject>());
            });
            //
            openPrefabAreaObjectList = allAreaPrefabScriptList.FindAll(areaPrefab => {
                return areaPrefab.jointDataList.Count > 1;
            });
            //
            closePrefabAreaObjectList = allAreaPrefabScriptList.FindAll(areaPrefab => {
                return areaPrefab.jointDataList.Count == 1;
            });
            //
            closePrefabAreaObjectDic = new Dictionary<AREA_DIRECTION, List<AreaObject>>();
            closeBigPrefabAreaObjectDic = new Dictionary<AREA_DIRECTION, List<AreaObject>>();
            allAreaPrefabScriptList.ForEach(areaPrefab =>
            {
                if (areaPrefab.jointDataList.Count == 1)
                {
                    JointData tmpjointData = areaPrefab.jointDataList[0];
                    if (!closePrefabAreaObjectDic.ContainsKey(tmpjointData.direction))
                        closePrefabAreaObjectDic.Add(tmpjointData.direction, new List<AreaObject>());

                    // A direction key is created the first time a closed prefab with that joint
                    // side appears. Only directions that some closed prefab uses ever get a key.
                    closePrefabAreaObjectDic[tmpjointData.direction].Add(areaPrefab);
                }
            });
            //
            generatedList = new List<GameObject>();
            generatedTileMap = new Dictionary<Vector2, GameObject>();
            generatedBigCloseList = new List<GameObject>();
        }

        /// <summary>
        /// Resets the generation state: empties the tracking collections, zeroes the produced
        /// counts and activation count, and destroys every child of this transform, since all areas
        /// are instantiated under it. The desired counts and Seed are left alone.
        /// </summary>
        public void Clear()
        {
            if(generatedList != null)
                generatedList.Clear();
            
            if(generatedTileMap != null)
                generatedTileMap.Clear();

            if (generatedBigCloseList != null)
                generatedBigCloseList.Clear();

            generatedCloseAreaNumber.allNumber = 0;
            generatedCloseAreaNumber.bigCloseAreaNumber = 0;
            generatedCloseAreaNumber.normalCloseAreaNumber = 0;
            generatedCount = 0;
            circleAreaCount = 0;

            // The children are copied with ToList first, so destroying them does not change the
            // sequence being looped over.
            foreach (Transform item in transform.Cast<Transform>().ToList())
            {
                // Destroy is deferred to the end of the frame, which is why FixCloseArea waits a
                // frame after Clear before regenerating. Outside play mode, DestroyImmediate is
                // used instead.
                if (Application.isPlaying){
                    Destroy(item.gameObject);
                }else{
                    DestroyImmediate(item.gameObject);
                }
			}
        }

		# region 監聽SERVER訊息

		/// <summary>
		/// Handles the server's dungeon info. Seed and difficulty come from the message, and the
		/// dungeon type picks the targets. After that, Init rebuilds the prefab lists and Clear
		/// removes any previous map before the coroutine starts.
		/// </summary>
		void OnDungeonInfo(object p) {
			MPtDungeonInfo pt = p as MPtDungeonInfo;
            Seed = pt.seed;
			difficulty = pt.level;
			int buildIndex = SceneManager.GetActiveScene().buildIndex;

            // Rank dungeons always want exactly 4 big closed areas and no normal ones.
            // isAlwaysBigClose makes every sealed dead end a big closed area.
            if (pt.dungeonType == DungeonType.Rank || pt.dungeonType == DungeonType.RankMul) {
                monsterAreaIDs = MConfig.Config.dungeon[buildIndex].rank_monster_area_ids;
                desiredCloseAreaNumber.bigCloseAreaNumber = 4;
                desiredCloseAreaNumber.normalCloseAreaNumber = 0;
                isAlwaysBigClose = true;
            } else {
                monsterAreaIDs = MConfig.Config.dungeon[buildIndex].monster_area_ids;
				// pt.level is 1-based: level 1 reads index 0 of circle_number and _event_count. A
				// level of 0, or one above the table length, has no entry in these arrays.
				desiredCloseAreaNumber.bigCloseAreaNumber = MConfig.Config.dungeon[buildIndex].circle_number[pt.level - 1];
                desiredCloseAreaNumber.normalCloseAreaNumber = MConfig.Config.dungeon[buildIndex]._event_count[pt.level - 1];
                isAlwaysBigClose = false;
            }
            // The event carries the activated count and the target. It starts at 0, and the target
            // is the desired normal closed count.
            EventManager.CallEvent(EventID.CircleAreaChange, 0, desiredCloseAreaNumber.normalCloseAreaNumber);

			Init();
			Clear();
            StartCoroutine(GenerateMapRandomly());
		}

        /// <summary>
        /// Each activation message from the server adds one. Clear resets the count to 0 for a new
        /// map.
        /// </summary>
        void OnActiveMagicalCircle(object p) {
            circleAreaCount ++;
            EventManager.CallEvent(EventID.CircleAreaChange, circleAreaCount, desiredCloseAreaNumber.normalCloseAreaNumber);
        }
		# endregion

        /// <summary> 隨機生成地圖 </summary>
        public IEnumerator GenerateMapRandomly()
        {
            // The closed-area target is the sum of both kinds. For example, 3 normal plus 2 big
            // gives 5.
            desiredCloseAreaNumber.allNumber = desiredCloseAreaNumber.normalCloseAreaNumber + desiredCloseAreaNumber.bigCloseAreaNumber;
            // The open budget is a multiple of that total. With 5 and areaScale 2, up to 10 open
            // areas are attempted.
            openAreaNumber.allNumber = desiredCloseAreaNumber.allNumber * areaScale;

            // Open areas come first because the close pass only looks at joints that the open pass
            // left without a nextArea.
            GenerateOpenAreaRandomly();
            GenerateCloseAreaRandomly();
            generatedCount++;

            // FixCloseArea can span several frames, since each retry waits one frame for the
            // destroyed objects to go.
            yield return FixCloseArea();

            // The finished layout, the area objects in generatedList, is reported to the server
            // only in play mode.
            if (Application.isPlaying) {
                MPtGenerateDungeon.Send(MProtocolManager.SendByteBuffer, generatedList, difficulty, false);
            }
        }

        /// <summary> 隨機生成開放區域 </summary>
        public void GenerateOpenAreaRandomly()
        {
            // Each attempt re-seeds from Seed, and the close pass and FixCloseArea keep drawing
            // from this same sequence without re-seeding. Retries change Seed by one to get a
            // different layout.
            UnityEngine.Random.InitState(Seed);
            int _openAreaNumber = openAreaNumber.allNumber;
            Queue<GameObject> _newQueue = new Queue<GameObject>();
            #region  先生成開放區域(general)  
            int _index;
            // The starting area must be an OPEN_NORMAL prefab without a center obstacle. At least
            // one such prefab has to exist, or the index below has nothing to select.
            List<AreaObject> _candidateList = openPrefabAreaObjectList.FindAll(prefabAreaObject => {
                return prefabAreaObject.areaType == AREA_TYPE.OPEN_NORMAL && !prefabAreaObject.hasCenterObstacle;
            });
            _index = UnityEngine.Random.Range(0, _candidateList.Count);
            AreaObject _generalAreaObject = _candidateList[_index];
            // 生成開放區域(general)
            GameObject _areaGameObject = GameObject.Instantiate(_generalAreaObject.gameObject, Vector2.zero, Quaternion.identity, transform);
            AreaObject areaScript = _areaGameObject.GetComponent<AreaObject>();
            //移除魔法陣
            foreach (Transform childTransform in _areaGameObject.transform.Cast<Transform>().ToList())
            {
                if (childTransform.name.StartsWith("MonsterPosition"))
                {
                    if (Application.isPlaying) {
                        Destroy(childTransform.gameObject);
                    }else {
                        DestroyImmediate(childTransform.gameObject);
                    }
                }
            }
            //
            areaScript.Init();
            // 紀錄生成物到字典中
            AddAreaToMap(generatedTileMap, areaScript, _areaGameObject);
            // The starting area seeds the breadth-first queue and uses one unit of the open
            // budget.
            _newQueue.Enqueue(_areaGameObject);
            _openAreaNumber--;

            #endregion
            // Breadth-first growth: each dequeued area tries every joint that is still free. Each
            // attempt uses one unit of the budget, even when GenerateArea returns null because of
            // overlap or no matching prefab. So fewer open areas than openAreaNumber can result.
            // For example, with a budget of 10 and 3 failed attempts, at most 7 areas are placed
            // in total.
            while (_openAreaNumber > 0 && _newQueue.Count > 0) {
                GameObject _baseObject = _newQueue.Dequeue();
                AreaObject _baseAreaObject = _baseObject.GetComponent<AreaObject>();
                _baseAreaObject.jointDataList.ForEach(_baseJoint =>
                {
                    // A joint can already be linked when ConnectArea tied it to an area built from
                    // another side. Such joints are not extended again.
                    if (_baseJoint.nextArea != null) {
                        return;
                    }
                    if (_openAreaNumber <= 0) {
                        return;
                    }
                    // 生成開放區域
                    _areaGameObject = GenerateArea(_baseObject, ref _baseAreaObject, _baseJoint, GENERATE_STEP.OPEN_AREA);
                    if (_areaGameObject != null) {
                        AreaObject _openAreaScript = _areaGameObject.GetComponent<AreaObject>();
                        AddAreaToMap(generatedTileMap, _openAreaScript, _areaGameObject);
                        _newQueue.Enqueue(_areaGameObject);
                    }
                    // The budget drops whether or not an area was placed, so failed attempts also
                    // end the loop.
                    _openAreaNumber--;
                });
                
                // 把處理完畢的區域加入generatedList中
                generatedList.Add(_baseObject);
                if (_openAreaNumber <= 0) {
                    break;
                }
            }
            // Areas still waiting in the queue were created but never expanded. They are added
            // here so every instantiated open area is in generatedList and gets sealed by the
            // close pass.
            while (_newQueue.Count > 0) {
                generatedList.Add(_newQueue.Dequeue());                
            }
        }

        /// <summary> 隨機生成封閉區域 </summary>
        public void GenerateCloseAreaRandomly()
        {
            // Collects every listed area that still has a free joint. This is a single pass: areas
            // created below are added to generatedList but not queued, so they are not revisited.
            // When an open prefab is chosen in the CLOSE_AREA step, all its joints lie on pass
            // sides and ConnectArea links each one, so it has no free joint left.
            Queue<AreaObject> _readyToCloseQueue = new Queue<AreaObject>();
            generatedList.ForEach(openArea =>
            { 
                AreaObject _openAreaScript = openArea.GetComponent<AreaObject>();
                bool IsNeed = _openAreaScript.jointDataList.Any(_data => {
                    return _data.nextArea == null;
                });
                if(IsNeed)
                    _readyToCloseQueue.Enqueue(_openAreaScript);
            });
            while (_readyToCloseQueue.Count > 0)
            {
                AreaObject _readyToClose = _readyToCloseQueue.Dequeue();
                _readyToClose.jointDataList.ForEach(_baseJoint =>
                {
                    if (_baseJoint.nextArea != null) {
                        return;
                    }
                    //生成封閉區域
                    GameObject _areaGameObject = GenerateArea(_readyToClose.gameObject, ref _readyToClose, _baseJoint, GENERATE_STEP.CLOSE_AREA);
                    if (_areaGameObject != null)
                    {
                        AreaObject _closeAreaScript = _areaGameObject.GetComponent<AreaObject>();
                        generatedList.Add(_areaGameObject);
                        AddAreaToMap(generatedTileMap, _closeAreaScript, _areaGameObject);
                        
                        // Big closed areas are counted and listed as they appear.
                        // CalculateCloseData later recounts the number from generatedList, but
                        // generatedBigCloseList keeps these entries for the magic circle
                        // assignment.
                        if (_areaGameObject.GetComponent<AreaObject>().areaType == AREA_TYPE.CLOSE_BIG)
                        {
                            generatedCloseAreaNumber.bigCloseAreaNumber++;
                            generatedBigCloseList.Add(_areaGameObject);

                        }
                    }
                });
            }

        }

		/// <summary> 修正封閉區域數量 </summary>
		private IEnumerator FixCloseArea()
        {
            #region 資料宣告
            // Both lists are rebuilt by CalculateCloseData. Because they are passed by ref,
            // FixCloseArea sees the new lists that FindAll creates.
            List<GameObject> _normalCloseAreaList = new List<GameObject>();
            List<GameObject> _bigCloseAreaList = new List<GameObject>();
            CalculateCloseData(ref _normalCloseAreaList, ref _bigCloseAreaList);
            #endregion

            #region 封閉區域總數修正
            // Regenerates until the produced closed total reaches the target. Each round clears
            // the map, waits one frame so the deferred destroys finish, and tries Seed+1. Seed is
            // left holding the value used for the final layout.
            while (generatedCloseAreaNumber.allNumber < desiredCloseAreaNumber.allNumber)
            {
                Clear();
                yield return null;

                Seed += 1;
                GenerateOpenAreaRandomly();
                GenerateCloseAreaRandomly();
                generatedCount++;
                CalculateCloseData(ref _normalCloseAreaList, ref _bigCloseAreaList);
            }
            #endregion

            #region 大型封閉區修正
            // Makes up missing big areas by converting normal ones. Once the loop above has
            // finished, produced normal ≥ desired big − produced big + desired normal, so there
            // are always enough normal areas to convert. For example, if 4 big are wanted and 1
            // was produced, 3 normal areas are converted.
            if (generatedCloseAreaNumber.bigCloseAreaNumber < desiredCloseAreaNumber.bigCloseAreaNumber)
            {
                for (int i = desiredCloseAreaNumber.bigCloseAreaNumber - generatedCloseAreaNumber.bigCloseAreaNumber; i > 0; i--)
                {
                    #region 把既有的小型封閉區域轉變成有魔法陣的大型封閉區域
                    // The pick comes from the same random sequence as the layout. The chosen area
                    // is removed from the candidate list so it cannot be converted twice.
                    int _index = UnityEngine.Random.Range(0, _normalCloseAreaList.Count);
                    GameObject _oldArea = _normalCloseAreaList[_index];
                    //已使用的Normal close area不可被再用！所以將其移除
                    _normalCloseAreaList.RemoveAt(_index);

                    AreaObject _oldAreaObject = _oldArea.GetComponent<AreaObject>();
                    generatedList.Remove(_oldArea);

                    //已知前後的joint 方向就可以讓出BigClose預設生在哪個方向能夠接到原本的預設方向
                    AREA_DIRECTION _areaDIR = _oldAreaObject.jointDataList[0].direction;
                    //已知方向可以在BigPrefabList裡面知道哪個prefab 位於哪個方向且大小一樣
                    AreaObject _findPrefab = closePrefabAreaObjectDic[_areaDIR].Find(item => { return item.areaType == AREA_TYPE.CLOSE_BIG; });
                    //Instantiate
                    GameObject _newBigCloseObj = GameObject.Instantiate(_findPrefab.gameObject, _oldArea.transform.position, Quaternion.identity, this.transform);
                    AreaObject _bigCloseAreaScript = _newBigCloseObj.GetComponent<AreaObject>();

                    // Every area that linked to the old area through a joint is pointed at the
                    // replacement. Without this, those joints would refer to an object that is
                    // about to be destroyed.
                    _oldAreaObject.jointDataList.ForEach(_jointData => {
                        _jointData.nextArea.jointDataList.ForEach(_reverseJointData => {
                            if (_reverseJointData.nextArea == _oldAreaObject)
                                _reverseJointData.nextArea = _bigCloseAreaScript;
                        });
                    });

                    _oldAreaObject.neighborDataList.ForEach(_neighborData => {
                        _neighborData.nextArea.jointDataList.ForEach(_neighborReverJoinData => {
                            if (_neighborReverJoinData.nextArea == _oldAreaObject)
                                _neighborReverJoinData.nextArea = _bigCloseAreaScript;
                        });
                    });
                    
                    // ToList gives the new area its own list holding the same joint elements as
                    // the old one, and Init runs after the list is set. The old area's wall
                    // neighbours are then added where they are not already present.
                    _bigCloseAreaScript.jointDataList = _oldAreaObject.jointDataList.ToList();
                    _bigCloseAreaScript.Init();
                    _oldAreaObject.neighborDataList.ForEach(neighbor => {
                        if (_bigCloseAreaScript.neighborDataList.Contains(neighbor) == false)
                            _bigCloseAreaScript.neighborDataList.Add(neighbor);
                    });

                    // AddAreaToMap overwrites existing keys, so cells that belonged to the old
                    // area now map to the big one.
                    AddAreaToMap(generatedTileMap, _bigCloseAreaScript, _newBigCloseObj);
                    generatedList.Add(_newBigCloseObj);
                    generatedBigCloseList.Add(_newBigCloseObj);
                    generatedCloseAreaNumber.bigCloseAreaNumber++;
                    // One normal becomes one big, so the produced total stays unchanged.
                    generatedCloseAreaNumber.normalCloseAreaNumber--;

                    // The old area is destroyed only after every reference to it has been moved.
                    if (Application.isPlaying){
                        Destroy(_oldArea);
                    }else {
                        DestroyImmediate(_oldArea);
                    }
                    #endregion
                }
            }
            #endregion

            #region BigClose分配魔法陣ID
            // Circle IDs run 0, 1, 2 and so on over generatedBigCloseList, while the monster IDs
            // repeat in a cycle. For example, with IDs [7, 9] and three big areas, the pairs are
            // (0,7), (1,9), (2,7). Because the index wraps with modulo, the early return happens
            // only when monsterAreaIDs is empty. Each big area needs an MMagicCircle in its
            // children.
            int _circleID = 0;
            int _monsterAreaIDsIndex = 0;
            generatedBigCloseList.ForEach(bigObject => {
                //表示至少有魔法陣數量必須 >= 要生成的大關卡數量
                if (monsterAreaIDs.Count <= _monsterAreaIDsIndex)
                {
                    return;
                }
                MMagicCircle tMagicCircle = bigObject.GetComponentInChildren<MMagicCircle>();
                tMagicCircle.InitID(_circleID, monsterAreaIDs[_monsterAreaIDsIndex]);

                _circleID++;
                _monsterAreaIDsIndex = (_monsterAreaIDsIndex + 1) % monsterAreaIDs.Count;
                #endregion
            });
            yield return null;
        }

        /// <summary> 計算當前生成的數值 </summary>
        /// <param name="normalCloseAreaList"> 一般封閉區域List </param>
        /// <param name="bigCloseAreaList"> 大型封閉區域List </param>
        public void CalculateCloseData(ref List<GameObject> normalCloseAreaList, ref List<GameObject> bigCloseAreaList)
        {
            // Recounts both kinds of closed area from generatedList by areaType. This overwrites
            // the increments made during the close pass. ref is needed because FindAll returns new
            // lists, and the caller must see them. The Clear calls only empty the lists the caller
            // passed in.
            normalCloseAreaList.Clear();
            bigCloseAreaList.Clear();

            generatedCloseAreaNumber.bigCloseAreaNumber = generatedList.Count(item => {
                return item.GetComponent<AreaObject>().areaType == AREA_TYPE.CLOSE_BIG;
            });
            normalCloseAreaList = generatedList.FindAll(item => {
                return item.GetComponent<AreaObject>().areaType == AREA_TYPE.CLOSE_NORMAL;
            });
            bigCloseAreaList = generatedList.FindAll(item => {
                return item.GetComponent<AreaObject>().areaType == AREA_TYPE.CLOSE_BIG;
            });
            generatedCloseAreaNumber.normalCloseAreaNumber = normalCloseAreaList.Count;
            generatedCloseAreaNumber.allNumber = generatedCloseAreaNumber.bigCloseAreaNumber + generatedCloseAreaNumber.normalCloseAreaNumber;
        }

        /// <summary> 生成區域 </summary>
        /// <param name="baseObject"> 基礎的GameObject </param>
        /// <param name="baseAreaObject"> 基礎的區域物件 </param>
        /// <param name="baseJoint"> 基礎的連接點資訊 </param>
        /// <param name="step"> 流程 </param>
        /// <returns> 生成的GameObject或是null </returns>
        private GameObject GenerateArea(GameObject baseObject, ref AreaObject baseAreaObject, JointData baseJoint, GENERATE_STEP step)
        {
            AreaObject nextAreaObject; //生成的區域物件
            GameObject newAreaObject = null; //生成的新遊戲物件
            // jointInfo maps a side of the new area to the area it must link to on that side,
            // starting with the base on the side facing back. wallInfo collects adjacent areas
            // that have no joint facing the new spot.
            Dictionary<AREA_DIRECTION, AreaObject> jointInfo = new Dictionary<AREA_DIRECTION, AreaObject>(); //連接點資訊
            Dictionary<AREA_DIRECTION, AreaObject> wallInfo = new Dictionary<AREA_DIRECTION, AreaObject>(); //封閉點資訊
            // Each case places the new area one base-sized step away in the joint's direction. For
            // example, a base with cellHalfNumberHeight 5 puts a TOP neighbour 10 units up. Any
            // other direction value leaves newAreaObject null.
            switch (baseJoint.direction)
            {
                // 基礎區域連接點的方向在TOP
                case AREA_DIRECTION.TOP:
                    #region add data
                    jointInfo.Add(AREA_DIRECTION.BOTTOM, baseAreaObject);
                    //生成物件
                    Vector2 _offset = new Vector2(0, baseAreaObject.cellHalfNumberHeight * 2);
                    Vector2 _nextLocalLeftBottom = (Vector2)baseObject.transform.localPosition + _offset;
                    //如果重疊，回傳null
                    if (CheckOverlap(generatedTileMap, _nextLocalLeftBottom)){
                        return null;
                    }
                    #endregion
                    //取得亂數生成的prefab
                    nextAreaObject = GetAreaPrefabScriptRandomly(baseAreaObject, step, AREA_DIRECTION.BOTTOM, _nextLocalLeftBottom, ref jointInfo, ref wallInfo);
                    if (nextAreaObject != null)
                    {
                        // nextAreaObject is switched to the instance's component, so Init and
                        // ConnectArea change the placed copy and not the prefab asset.
                        newAreaObject = GameObject.Instantiate(nextAreaObject.gameObject, _nextLocalLeftBottom, Quaternion.identity, transform);
                        nextAreaObject = newAreaObject.GetComponent<AreaObject>();
                        nextAreaObject.Init();
                        ConnectArea(nextAreaObject, jointInfo, wallInfo);
                    }
                    break;

                // 基礎區域連接點的方向在BOTTOM
                case AREA_DIRECTION.BOTTOM:
                    // 新增資料
                    jointInfo.Add(AREA_DIRECTION.TOP, baseAreaObject);
                    // 生成物件
                    Vector2 _offset1 = new Vector2(0, -(baseAreaObject.cellHalfNumberHeight * 2));
                    Vector2 _nextLocalLeftBottom1 = (Vector2)baseObject.transform.localPosition + _offset1;
                    // 如果重疊，回傳null
                    if (CheckOverlap(generatedTileMap, _nextLocalLeftBottom1))
                    {
                        return null;
                    }
                    // 取得亂數生成的prefab
                    nextAreaObject = GetAreaPrefabScriptRandomly(baseAreaObject, step, AREA_DIRECTION.TOP, _nextLocalLeftBottom1, ref jointInfo, ref wallInfo);
                    if (nextAreaObject != null) {
                        newAreaObject = GameObject.Instantiate(nextAreaObject.gameObject, _nextLocalLeftBottom1, Quaternion.identity, transform);
                        nextAreaObject = newAreaObject.GetComponent<AreaObject>();
                        nextAreaObject.Init();
                        ConnectArea(nextAreaObject, jointInfo, wallInfo);
                    }
                    break;

                case AREA_DIRECTION.LEFT:
                    // 新增資料
                    jointInfo.Add(AREA_DIRECTION.RIGHT, baseAreaObject);
                    // 生成物件
                    Vector2 _offset2 = new Vector2(-(baseAreaObject.cellHalfNumberWidth * 2), 0);
                    Vector2 _nextLocalLeftBottom2= (Vector2)baseObject.transform.localPosition + _offset2;
                    // 如果重疊，回傳null
                    if (CheckOverlap(generatedTileMap, _nextLocalLeftBottom2))
                    {
                        return null;
                    }
                    // 取得亂數生成的prefab
                    nextAreaObject = GetAreaPrefabScriptRandomly(baseAreaObject, step, AREA_DIRECTION.RIGHT, _nextLocalLeftBottom2, ref jointInfo, ref wallInfo);
                    if (nextAreaObject != null)
                    {
                        newAreaObject = GameObject.Instantiate(nextAreaObject.gameObject, _nextLocalLeftBottom2, Quaternion.identity, transform);
                        nextAreaObject = newAreaObject.GetComponent<AreaObject>();
                        nextAreaObject.Init();
                        ConnectArea(nextAreaObject, jointInfo, wallInfo);
                    }
                    break;

                case AREA_DIRECTION.RIGHT:
                    // 新增資料
                    jointInfo.Add(AREA_DIRECTION.LEFT, baseAreaObject);
                    // 生成物件
                    Vector2 _offset3 = new Vector2(baseAreaObject.cellHalfNumberWidth * 2, 0);
                    Vector2 _nextLocalLeftBottom3 = (Vector2)baseObject.transform.localPosition + _offset3;
                    // 如果重疊，回傳null
                    if (CheckOverlap(generatedTileMap, _nextLocalLeftBottom3))
                    {
                        return null;
                    }
                    // 取得亂數生成的prefab
                    nextAreaObject = GetAreaPrefabScriptRandomly(baseAreaObject, step, AREA_DIRECTION.LEFT, _nextLocalLeftBottom3, ref jointInfo, ref wallInfo);
                    if (nextAreaObject != null) {
                        newAreaObject = GameObject.Instantiate(nextAreaObject.gameObject, _nextLocalLeftBottom3, Quaternion.identity, transform);
                        nextAreaObject = newAreaObject.GetComponent<AreaObject>();
                        nextAreaObject.Init();
                        ConnectArea(nextAreaObject, jointInfo, wallInfo);
                    }
                    break;
            }

            return newAreaObject;
        }

        /// <summary> 取得區域的預置腳本(亂數方式) </summary>
        /// <param name="baseAreaObject"> 基礎區域腳本 </param>
        /// <param name="step"> 區域生成的階段 </param>
        /// <param name="jointFlag"> 連接點的方向 </param>
        /// <param name="nextWorldPos"> 下個區域的世界座標 </param>
        /// <param name="jointInfo"> 連接點資訊 </param>
        /// <param name="wallInfo"> 封閉點資訊 </param>
        private AreaObject GetAreaPrefabScriptRandomly(AreaObject baseAreaObject, GENERATE_STEP step, AREA_DIRECTION jointFlag, Vector2 nextWorldPos, ref Dictionary<AREA_DIRECTION, AreaObject> jointInfo, ref Dictionary<AREA_DIRECTION, AreaObject> wallInfo)
        {
            // For OPEN_AREA, a candidate must have a joint on every pass side and none on any wall
            // side. Sides with no neighbour are free either way. For example, with pass [BOTTOM,
            // LEFT] and wall [RIGHT], a prefab with BOTTOM, LEFT and TOP joints qualifies, but one
            // with a RIGHT joint does not. No candidate leaves the result null.
            AreaObject returnAreaObject = null;
            int _index;
            switch (step)
            {
                case GENERATE_STEP.OPEN_AREA:
                    List<AREA_DIRECTION> _passSideList = new List<AREA_DIRECTION>();
                    List<AREA_DIRECTION> _wallSideList = new List<AREA_DIRECTION>();
                    // 初始化方向清單
                    InitSideList(ref _passSideList, ref _wallSideList, jointFlag, baseAreaObject, nextWorldPos, ref jointInfo, ref wallInfo);
                    // 根據連接方向，選出開放區域Prefab
                    List<AreaObject> _randomCandidateList = openPrefabAreaObjectList.FindAll(prefabAreaObject => {
                        return prefabAreaObject.jointDataList.Any(joint => {
                            return joint.direction == _passSideList[0];
                        });
                    });
                    // FindAll runs at once inside each iteration, so every filter uses the current
                    // j.
                    for (int j = 1; j < _passSideList.Count; j++) {
                        _randomCandidateList = _randomCandidateList.FindAll(prefabAreaObject => {
                            return prefabAreaObject.jointDataList.Any(joint =>
                            {
                                return joint.direction == _passSideList[j];
                            });
                        });
                    }
                    if (_randomCandidateList.Count == 0) {
                        break;
                    }
                    _wallSideList.ForEach(wall =>
                    {
                        _randomCandidateList = _randomCandidateList.FindAll(prefabAreaObject =>
                        {
                            return prefabAreaObject.jointDataList.All(joint =>
                            {
                                return joint.direction != wall;
                            });
                        });
                    });
                    if (_randomCandidateList.Count == 0) {
                        break;
                    }
                    #region 回傳一般屬性或隧道
                    switch (openAreaProbability.probabilityMode)
                    {
                        // 全部相同機率
                        case PROBABILITY_MODE.ALL_THE_SAME:
                            _index = UnityEngine.Random.Range(0, _randomCandidateList.Count);
                            returnAreaObject = _randomCandidateList[_index];
                            break;
                        // Tool.ProbabilityHelper picks index 0 or 1 from the OpenNormal and Tunnel
                        // weights to choose the preferred type. If no candidate has that type, the
                        // pick falls back to the rest. The candidate list is not empty at this
                        // point, so the fallback list has entries whenever the preferred one does
                        // not. Any other probabilityMode leaves the result null.
                        case PROBABILITY_MODE.BY_AREA_TYPE:
                            AREA_TYPE[] _types = {
                                AREA_TYPE.OPEN_NORMAL, AREA_TYPE.OPEN_TUNNEL
                            };
                            int[] _probabilityList = {
                                openAreaProbability.OpenNormal, openAreaProbability.Tunnel
                            };
                            int _index2 = Tool.ProbabilityHelper.CalculateIndex(_probabilityList);
                            List<AreaObject> _targetList = new List<AreaObject>();
                            List<AreaObject> _othersList = new List<AreaObject>();
                            _randomCandidateList.ForEach(areaPrefab =>
                            {
                                if (areaPrefab.areaType == _types[_index2]){
                                    _targetList.Add(areaPrefab);
                                }else{
                                    _othersList.Add(areaPrefab);
                                }
                            });
                            if(_targetList.Count > 0){
                                _index = UnityEngine.Random.Range(0, _targetList.Count);
                                returnAreaObject = _targetList[_index];
                            }else{
                                _index = UnityEngine.Random.Range(0, _othersList.Count);
                                returnAreaObject = _othersList[_index];
                            }
                            break;
                    }
                    #endregion
                    break;

                // For CLOSE_AREA, if the spot also touches another neighbour with a facing joint,
                // an open prefab is used. Its joints must include jointFlag and lie only on pass
                // sides. Otherwise a single-joint prefab facing jointFlag is chosen: always big in
                // rank mode, only normal once the produced big count equals the desired one, and
                // either kind before that. Each branch needs at least one matching prefab.
                case GENERATE_STEP.CLOSE_AREA:
                    List<AREA_DIRECTION> _passSideList1 = new List<AREA_DIRECTION>();
                    List<AREA_DIRECTION> _wallSideList1 = new List<AREA_DIRECTION>();
                    // 初始化方向清單
                    InitSideList(ref _passSideList1, ref _wallSideList1, jointFlag, baseAreaObject, nextWorldPos, ref jointInfo, ref wallInfo);
                    //假使路網大於一個可能性則接開放區域，否則根據反向接封閉以下皆為封閉區域
                    if (_passSideList1.Count > 1) {
                        var _closeAreaList = openPrefabAreaObjectList.FindAll(area =>
                        {
                            return area.jointDataList.Any(joint => joint.direction == jointFlag) && area.jointDataList.All(joint =>
                            {
                                return _passSideList1.Any(passSide => {
                                    return passSide == joint.direction;
                                });
                            });
                        });
                        _index = UnityEngine.Random.Range(0, _closeAreaList.Count);
                        returnAreaObject = _closeAreaList[_index];
                    }
                    else if (isAlwaysBigClose)
                    {
                        List<AreaObject> _bigCloseAreaList = closePrefabAreaObjectDic[jointFlag].FindAll(item => { return item.areaType == AREA_TYPE.CLOSE_BIG; });
                        _index = UnityEngine.Random.Range(0, _bigCloseAreaList.Count);
                        returnAreaObject = _bigCloseAreaList[_index];
                    }
                    else if (generatedCloseAreaNumber.bigCloseAreaNumber == desiredCloseAreaNumber.bigCloseAreaNumber)
                    {
                        UnityEngine.Debug.LogWarning("bigCloseAreaNumber max !!!");
                        //獲得封閉的區域的prefab
                        List<AreaObject> _closeAreaList = closePrefabAreaObjectDic[jointFlag].FindAll(item => { return item.areaType == AREA_TYPE.CLOSE_NORMAL; });
                        _index = UnityEngine.Random.Range(0, _closeAreaList.Count);
                        returnAreaObject = _closeAreaList[_index];
                    }
                    else {
                        _index = UnityEngine.Random.Range(0, closePrefabAreaObjectDic[jointFlag].Count);
                        returnAreaObject = closePrefabAreaObjectDic[jointFlag][_index];
                    }

                    break;
            }
            return returnAreaObject;
        }

        /// <summary> 初始化方向清單 </summary>
        /// <param name="passSideList"> 能通行的方向清單 </param>
        /// <param name="wallSideList"> 方向為封閉的清單 </param>
        /// <param name="jointFlag"> 連接點的方向 </param>
        /// <param name="baseAreaObject"> 基礎區域腳本 </param>
        /// <param name="nextWorldPos"> 下個區域的世界座標 </param>
        /// <param name="jointInfo"> 連接點資訊 </param>
        /// <param name="wallInfo"> 封閉點資訊 </param>
        private void InitSideList(ref List<AREA_DIRECTION> passSideList, ref List<AREA_DIRECTION> wallSideList, AREA_DIRECTION jointFlag, AreaObject baseAreaObject, Vector2 nextWorldPos, ref Dictionary<AREA_DIRECTION, AreaObject> jointInfo, ref Dictionary<AREA_DIRECTION, AreaObject> wallInfo)
        {
            // The connecting side always counts as passable. The other sides are checked against
            // areas already in generatedTileMap. For example, if a neighbour above has a BOTTOM
            // joint, TOP becomes a pass side linked to it. If the neighbour below lacks a TOP
            // joint, BOTTOM becomes a wall.
            passSideList.Add(jointFlag);

            int _enumLength = Enum.GetValues(typeof(AREA_DIRECTION)).Length;
            // Loops over enum values 1 to length−1 as integers. Values outside the four sides have
            // no case and are ignored. Skipping jointFlag also keeps jointInfo.Add from meeting
            // the key GenerateArea already added.
            for (int i = 1; i < _enumLength; i++) {
                if (i == (int)jointFlag){
                    continue;
                }
                // 找出相鄰的區域
                GameObject _neighbor = FindNeighbor(tileLeftBottom + nextWorldPos, tileRightTop + nextWorldPos, (AREA_DIRECTION)i);
                if(_neighbor == null){
                    continue;
                }
                AreaObject _neighborAreaObject = _neighbor.GetComponent<AreaObject>();
                switch ((AREA_DIRECTION)i)
                {
                    case AREA_DIRECTION.TOP:
                        bool _isJointTop = _neighborAreaObject.jointDataList.Any(data =>
                        {
                            return data.direction == AREA_DIRECTION.BOTTOM;
                        });
                        if (_isJointTop)
                        {
                            passSideList.Add((AREA_DIRECTION)i);
                            jointInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }
                        else
                        {
                            wallSideList.Add((AREA_DIRECTION)i);
                            wallInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }
                        break;

                    case AREA_DIRECTION.BOTTOM:
                        bool _isJointBottom = _neighborAreaObject.jointDataList.Any(data =>
                        {
                            return data.direction == AREA_DIRECTION.TOP;
                        });
                        if (_isJointBottom){
                            passSideList.Add((AREA_DIRECTION)i);
                            jointInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }else{
                            wallSideList.Add((AREA_DIRECTION)i);
                            wallInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }
                        break;

                    case AREA_DIRECTION.LEFT:
                        bool _isJointLeft = _neighborAreaObject.jointDataList.Any(data =>
                        {
                            return data.direction == AREA_DIRECTION.RIGHT;
                        });
                        if (_isJointLeft){
                            passSideList.Add((AREA_DIRECTION)i);
                            jointInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }else{
                            wallSideList.Add((AREA_DIRECTION)i);
                            wallInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }
                        break;

                    case AREA_DIRECTION.RIGHT:
                        bool _isJointRight = _neighborAreaObject.jointDataList.Any(data =>
                        {
                            return data.direction == AREA_DIRECTION.LEFT;
                        });
                        if (_isJointRight){
                            passSideList.Add((AREA_DIRECTION)i);
                            jointInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }else{
                            wallSideList.Add((AREA_DIRECTION)i);
                            wallInfo.Add((AREA_DIRECTION)i, _neighborAreaObject);
                        }
                        break;
                }
            }
        }

        /// <summary> 尋找鄰近的區域 </summary>
        /// <param name="worldLeftBottom"> 目標世界左下座標 </param>
        /// <param name="worldRightTop"> 目標世界右上座標 </param>
        /// <param name="direction"> 尋找的方向 </param>
        /// <returns> 尋找到的GameObject </returns>
        private GameObject FindNeighbor(Vector2 worldLeftBottom, Vector2 worldRightTop, AREA_DIRECTION direction) {
            // Scans the row or column one cell beyond the given side of the rectangle, stepping by
            // cellSize, and returns the first area found there. Coordinates are rounded to one
            // decimal, just as AddAreaToMap rounds its keys, so the lookups match. For example,
            // for TOP with x from 0 to 10 and a cell size of 1, it checks x = 0 to 9.
            Vector2 _left = worldLeftBottom;
            Vector2 _right = worldRightTop;

            switch (direction)
            {
                case AREA_DIRECTION.TOP:
                    Vector2 _checkTopPosition = Vector2.zero;
                    _checkTopPosition.y = _right.y + grid.cellSize.y;
                    for (float checkx = _left.x; checkx < _right.x; checkx += grid.cellSize.x) {
                        _checkTopPosition.x = checkx;
                        //Vector2.zero.y like 2.999999，so round 1 reset
                        _checkTopPosition.x = (float)Math.Round(_checkTopPosition.x, 1);
                        _checkTopPosition.y = (float)Math.Round(_checkTopPosition.y, 1);
                        if (generatedTileMap.ContainsKey(_checkTopPosition)){
                            return generatedTileMap[_checkTopPosition];
                        }
                    }
                    return null;

                case AREA_DIRECTION.BOTTOM:
                    Vector2 _checkBottomPosition = Vector2.zero;
                    _checkBottomPosition.y = _left.y - grid.cellSize.y;
                    for (float checkx = _left.x; checkx < _right.x; checkx += grid.cellSize.x) {
                        _checkBottomPosition.x = checkx;
                        //Vector2.zero.y like 2.999999，so round 1 reset
                        _checkBottomPosition.x = (float)Math.Round(_checkBottomPosition.x, 1);
                        _checkBottomPosition.y = (float)Math.Round(_checkBottomPosition.y, 1);
                        if (generatedTileMap.ContainsKey(_checkBottomPosition)){
                            return generatedTileMap[_checkBottomPosition];
                        }
                    }
                    return null;

                case AREA_DIRECTION.LEFT:
                    Vector2 _checkLeftPosition = Vector2.zero;
                    _checkLeftPosition.x = _left.x - grid.cellSize.x;
                    for (float checkY = _left.y; checkY < _right.y; checkY += grid.cellSize.y) {
                        _checkLeftPosition.y = checkY;
                        //Vector2.zero.y like 2.999999，so round 1 reset
                        _checkLeftPosition.x = (float)Math.Round(_checkLeftPosition.x, 1);
                        _checkLeftPosition.y = (float)Math.Round(_checkLeftPosition.y, 1);
                        if (generatedTileMap.ContainsKey(_checkLeftPosition)){
                            return generatedTileMap[_checkLeftPosition];
                        }
                    }
                    return null;

                case AREA_DIRECTION.RIGHT:
                    Vector2 _checkRightPosition = Vector2.zero;
                    _checkRightPosition.x = _right.x + grid.cellSize.x;
                    for (float checky = _left.y; checky < _right.y; checky += grid.cellSize.y) {
                        _checkRightPosition.y = checky;
                        //Vector2.zero.y like 2.999999，so round 1 reset
                        _checkRightPosition.x = (float)Math.Round(_checkRightPosition.x, 1);
                        _checkRightPosition.y = (float)Math.Round(_checkRightPosition.y, 1);
                        if (generatedTileMap.ContainsKey(_checkRightPosition)){
                            return generatedTileMap[_checkRightPosition];
                        }
                    }
                    return null;
            }
            return null;
        }

        /// <summary> 檢查重疊(避免生成堆疊區域) </summary>
        /// <param name="map"> 區域的地圖 </param>
        /// <param name="offset"> 偏移量 </param>
        private bool CheckOverlap(Dictionary<Vector2, GameObject> map, Vector2 offset) {            
            // Tests every cell of the candidate footprint, and any cell already in the map counts
            // as overlap. For example, bounds (0,0)–(10,10) with offset (0,10) check y from 10 up
            // to 19.
            Vector2 _left = tileLeftBottom + offset;
            Vector2 _right = tileRightTop + offset;

            Vector3 _cellSize = grid.cellSize;
            Vector2 _checkPosition = Vector2.zero;
            for (float checkx = _left.x; checkx < _right.x; checkx += _cellSize.x){
                _checkPosition.x = checkx;
                for (float checky = _left.y; checky < _right.y; checky += _cellSize.y){
                    _checkPosition.y = checky;
                    //Vector2.zero.y like 2.999999， so round 1 reset
                    _checkPosition.x = (float)Math.Round(_checkPosition.x, 1);
                    _checkPosition.y = (float)Math.Round(_checkPosition.y, 1);
                    // 如果重疊，回傳true
                    if (map.ContainsKey(_checkPosition)){
                        UnityEngine.Debug.LogWarning("Overlap!!!");
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary> 生成區域加入字典中 </summary>
        /// <param name="map"> 目標字典 </param>
        /// <param name="area"> 目標區域 </param>
        /// <param name="gameObject"> 目標GameObject </param>
        private void AddAreaToMap(Dictionary<Vector2, GameObject> map, AreaObject area, GameObject gameObject) {
            // Registers every cell of the area's world bounds under rounded keys. A cell that is
            // already present is reassigned to the new object, which is what the big-area
            // replacement in FixCloseArea relies on.
            Vector2 _left = area.worldLeftBottom;
            Vector2 _right = area.worldRightTop;
            Vector3 _cell = grid.cellSize;
            Vector2 _checkPos = Vector2.zero;
            for (float checkx = _left.x; checkx < _right.x; checkx += _cell.x) {
                _checkPos.x = (float)Math.Round(checkx, 1);
                for (float checky = _left.y; checky < _right.y; checky += _cell.y) {
                    _checkPos.y = (float)Math.Round(checky, 1);
                    if (map.ContainsKey(_checkPos)){
                        map[_checkPos] = gameObject;
                    }else{
                        map.Add(_checkPos, gameObject);
                    }
                }
            }
        }

        /// <summary> 連接新生成的區域之間的資料 </summary>
        /// <param name="newAreaObject"> 新生成區域 </param>
        /// <param name="jointInfo"> 連接點資訊 </param>
        /// <param name="wallInfo"> 封閉點資訊 </param>
        private void ConnectArea(AreaObject newAreaObject, Dictionary<AREA_DIRECTION, AreaObject> jointInfo, Dictionary<AREA_DIRECTION, AreaObject> wallInfo)
        {
            // 取得新生成區域的連接點，並以此作為觀察目標，修改newAreaObject中的資訊
            newAreaObject.jointDataList.ForEach(newJoint =>
            {
                // 假如連接點不存在，就skip
                if (!jointInfo.ContainsKey(newJoint.direction)) {
                    return;
                }
                // Links both directions. For example, a new BOTTOM joint gets the base as its
                // nextArea, and the base's TOP joint gets the new area. The partner is in
                // jointInfo only because it has the opposite joint, so Find returns one.
                AreaObject _jointAreaObject = jointInfo[newJoint.direction];
                newJoint.nextArea = _jointAreaObject;
                switch (newJoint.direction){
                    case AREA_DIRECTION.TOP:
                        JointData _jointDataBottom = _jointAreaObject.jointDataList.Find(joint =>{
                            return joint.direction == AREA_DIRECTION.BOTTOM;
                        });
                        _jointDataBottom.nextArea = newAreaObject;
                        break;

                    case AREA_DIRECTION.BOTTOM:
                        JointData _jointDataTop = _jointAreaObject.jointDataList.Find(joint =>{
                            return joint.direction == AREA_DIRECTION.TOP;
                        });
                        _jointDataTop.nextArea = newAreaObject;
                        break;

                    case AREA_DIRECTION.LEFT:
                        JointData _jointDataRight = _jointAreaObject.jointDataList.Find(joint =>{
                            return joint.direction == AREA_DIRECTION.RIGHT;
                        });
                        _jointDataRight.nextArea = newAreaObject;
                        break;

                    case AREA_DIRECTION.RIGHT:
                        JointData _jointDataLeft = _jointAreaObject.jointDataList.Find(joint =>{
                            return joint.direction == AREA_DIRECTION.LEFT;
                        });
                        _jointDataLeft.nextArea = newAreaObject;
                        break;
                }
            });

            #region 取得newAreaObject中的連接點設定 nextArea 與 修改 nextArea的neighborData
            // Wall sides become neighbour records on both areas with opposite directions. For
            // example, a wall to the new area's LEFT adds a RIGHT record pointing back on that
            // neighbour. FixCloseArea later carries these records over to a replacing big area.
            List<KeyValuePair<AREA_DIRECTION, AreaObject>> _wallInfoList = wallInfo.ToList();
            _wallInfoList.ForEach(info =>
            {
                JointData _jointData = new JointData(info);
                newAreaObject.neighborDataList.Add(_jointData);
                switch (_jointData.direction){
                    case AREA_DIRECTION.TOP:
                        _jointData.nextArea.neighborDataList.Add(new JointData(AREA_DIRECTION.BOTTOM, newAreaObject));
                        break;

                    case AREA_DIRECTION.BOTTOM:
                        _jointData.nextArea.neighborDataList.Add(new JointData(AREA_DIRECTION.TOP, newAreaObject));
                        break;

                    case AREA_DIRECTION.LEFT:
                        _jointData.nextArea.neighborDataList.Add(new JointData(AREA_DIRECTION.RIGHT, newAreaObject));
                        break;

                    case AREA_DIRECTION.RIGHT:
                        _jointData.nextArea.neighborDataList.Add(new JointData(AREA_DIRECTION.LEFT, newAreaObject));
                        break;
                }
            });
            #endregion
        }
    }
}
