/*
 * Describes one dungeon area built from tilemaps, along with its joints to neighbouring areas.
 * InitForEditor measures the area from its Wall and Floor tilemaps and derives the joints and
 * AREA_TYPE from the GameObject name. Init then hides the minimap child and copies the joints into
 * neighborDataList. At runtime Awake switches on the treasure box for open normal areas. Entering
 * the trigger reveals the area's minimap and the treasure box's minimap marker. The
 * HasMagicalCircle and HasTreasureBox properties toggle named children and keep their flags in
 * step with them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace Dungeon
{
    /// <summary>
    /// Pairs a joint's direction with the area on that side. nextArea can stay null, because
    /// InitForEditor creates every joint without one.
    /// </summary>
    [Serializable]
    public class JointData
    {
        public AREA_DIRECTION direction;
        public AreaObject nextArea;

        public JointData(AREA_DIRECTION dir, AreaObject next)
        {
            direction = dir;
            nextArea = next;
        }

        /// <summary>
        /// Builds a joint from a dictionary entry keyed by direction.
        /// </summary>
        public JointData(KeyValuePair<AREA_DIRECTION, AreaObject> data)
        {
            direction = data.Key;
            nextArea = data.Value;
        }
    }

    public class AreaObject : MonoBehaviour
    {
        public int areaId = 1;

        /// <summary>
        /// Width and height of the tile bounds in world units, with the far row and column
        /// included; InitForEditor fills them.
        /// </summary>
        public float cellNumberWidth;
        public float cellNumberHeight;
        
        public float cellHalfNumberWidth;
        public float cellHalfNumberHeight;

        public AREA_TYPE areaType;

        /// <summary>
        /// InitForEditor fills this from the name. Init copies its entries, the same JointData
        /// objects rather than copies, into neighborDataList.
        /// </summary>
        public List<JointData> jointDataList;

        public List<JointData> neighborDataList;

        /// <summary>
        /// Corners of the tile bounds taken from the grid's CellToWorld. The world properties below
        /// add this transform's localPosition to them.
        /// </summary>
        public Vector2 localLeftBottom;
        public Vector2 localRightTop;

        public bool hasCenterObstacle = false;

        /// <summary>
        /// Adds localPosition, the offset from the parent, so the result is a true world position
        /// only when the parent sits at the origin without rotation or scale.
        /// </summary>
        public Vector2 worldLeftBottom
        {
            get { return localLeftBottom + (Vector2) transform.localPosition; }
        }

        public Vector2 worldRightTop
        {
            get { return localRightTop + (Vector2) transform.localPosition; }
        }


        private Tilemap tileMapWall;
        private Tilemap tileMapFloor;
        private Vector2 cellSize;

        /// <summary>
        /// Index that a numeric name part must reach before it counts as a joint. The first number
        /// in the name, index 0, is passed over.
        /// </summary>
        public const int JOINT_INDEX_START = 1;

        private GameObject treasureBox;
        private GameObject magicalCircle;
        private bool hasMagicalCircle;
        private bool hasTreasureBox;

        /// <summary>
        /// Open normal areas switch on their TreasureBox child. Other area types leave it in
        /// whatever state the scene has.
        /// </summary>
        private void Awake()
        {
            if (areaType == AREA_TYPE.OPEN_NORMAL)
            {
                HasTreasureBox = true;
            } 
        }


        #region EditorInspector

        public bool HasMagicalCircle
        {
            get { return hasMagicalCircle; }
            // The flag changes only when a MagicCircle child exists. Without one the assignment is
            // ignored and the getter keeps returning the old value.
            set
            {
                var magicalCircle = transform.FindInChildren("MagicCircle");
                if (magicalCircle != null)
                {
                    hasMagicalCircle = value;
                    this.magicalCircle = magicalCircle.gameObject;
                    this.magicalCircle.SetActive(hasMagicalCircle);
                }
            }
        }


        public bool HasTreasureBox
        {
            get { return hasTreasureBox; }
            // Same pattern as HasMagicalCircle, applied to the TreasureBox child. The found object
            // is cached for OnTriggerEnter2D.
            set
            {
                var treasureBox = transform.FindInChildren("TreasureBox");
                if (treasureBox != null)
                {
                    hasTreasureBox = value;
                    this.treasureBox = treasureBox.gameObject;
                    this.treasureBox.SetActive(hasTreasureBox);
                }
            }
        }

        #endregion

        private string[] characterLayers;

        private GameObject minimapRoot;

        /// <summary>
        /// Any collider entering this trigger reveals the minimap, whatever its layer. The MiniMap
        /// child is looked up here too when Init has not cached it.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (minimapRoot == null)
            {
                minimapRoot = transform.FindInChildren("MiniMap").gameObject;
            }

            minimapRoot.SetActive(true);

            // ShowMinimap is called only when the box flag is on and a TreasureBox component sits
            // on the cached object or one of its children.
            if (HasTreasureBox && treasureBox != null && treasureBox.GetComponentInChildren<TreasureBox>() != null)
            {
                treasureBox.GetComponentInChildren<TreasureBox>().ShowMinimap();
            }
        }


        /// <summary>
        /// The minimap starts hidden until a trigger entry. neighborDataList is created if needed,
        /// cleared and refilled from jointDataList, so after this it holds exactly the editor
        /// joints.
        /// </summary>
        public void Init()
        {
            minimapRoot = transform.FindInChildren("MiniMap").gameObject;
            minimapRoot.SetActive(false);

            //根据joinDataList的数据，制作对应的neighborDataList
            neighborDataList = neighborDataList ?? new List<JointData>();
            neighborDataList.Clear();

            jointDataList.ForEach(item => { neighborDataList.Add(item); });
        }


        /// <summary>
        /// Editor-time setup. It expects children named Wall and Floor that carry Tilemap
        /// components, and it rebuilds the bounds, joints and area type from scratch.
        /// </summary>
        public void InitForEditor()
        {
            tileMapWall = transform.FindInChildren("Wall").GetComponent<Tilemap>();
            tileMapFloor = transform.FindInChildren("Floor").GetComponent<Tilemap>();

            localLeftBottom = Vector2.zero;
            localRightTop = Vector2.zero;
            // Both corners start at zero and can only widen, so the box always contains the local
            // origin. Wall and floor tiles are merged into one box.
            FindMinMaxPos(tileMapWall, ref localLeftBottom, ref localRightTop);
            FindMinMaxPos(tileMapFloor, ref localLeftBottom, ref localRightTop);

           
            if (tileMapWall.layoutGrid)
            {
                cellSize.x = tileMapWall.layoutGrid.cellSize.x;
                cellSize.y = tileMapWall.layoutGrid.cellSize.y;
            }
            // CellToWorld gives each cell's lower-left corner, so one cell size is added to reach
            // the far edge. Tiles at x 0 to 9 with cell width 1 give a right edge of 10 and a
            // width of 10. Without a layout grid, cellSize stays zero and nothing is added.
            localRightTop.x += cellSize.x;
            localRightTop.y += cellSize.y;

            cellNumberWidth = localRightTop.x - localLeftBottom.x;
            cellNumberHeight = localRightTop.y - localLeftBottom.y;

            cellHalfNumberWidth = cellNumberWidth / 2;
            cellHalfNumberHeight = cellNumberHeight / 2;

            jointDataList = new List<JointData>();

            // Worked example: "Room_1_2_3" splits into room, 1, 2 and 3. The "1" raises jointindex
            // to 0 and is skipped. The "2" and "3" raise it to 1 and 2, so they become joints with
            // directions 2 and 3.
            string nameLower = gameObject.name.ToLower();
            string[] params_ = nameLower.Split('_');
            int jointindex = -1;
            foreach (string s in params_)
            {
                int direction;
                bool re = int.TryParse(s, out direction);
                if (re)
                {
                    jointindex++;
                }

                // Once jointindex reaches 1, a non-numeric part also adds a joint. Its direction
                // is 0, because TryParse leaves 0 when parsing fails.
                if (jointindex >= JOINT_INDEX_START)
                {
                    JointData jointData = new JointData((AREA_DIRECTION) direction, null);
                    jointDataList.Add(jointData);
                    // neighborDataList is appended to here, not reset. Init later rebuilds it from
                    // jointDataList.
                    neighborDataList.Add(jointData);
                }
            }

            // With exactly one joint the area is closed. A "big" prefix makes it CLOSE_BIG.
            // Otherwise a three-part name such as "room_1_2" makes it CLOSE_NORMAL. Any other
            // single-joint name keeps its current areaType.
            if (jointDataList.Count == 1)
            {
                if (gameObject.name.ToLower().StartsWith("big"))
                {
                    areaType = AREA_TYPE.CLOSE_BIG;
                }
                else if (params_.Length == 3)
                {
                    areaType = AREA_TYPE.CLOSE_NORMAL;
                }

                return;
            }

            // Zero joints, or two or more, give an open area. A "tunnel" prefix selects the tunnel
            // type.
            if (gameObject.name.ToLower().StartsWith("tunnel"))
            {
                areaType = AREA_TYPE.OPEN_TUNNEL;
            }
            else
            {
                areaType = AREA_TYPE.OPEN_NORMAL;
            }
        }

        /// <summary>
        /// Only cells that hold a tile count; empty cells inside cellBounds are skipped.
        /// </summary>
        private void FindMinMaxPos(Tilemap tilemap, ref Vector2 leftBottom, ref Vector2 rightTop)
        {
            foreach (var pos in tilemap.cellBounds.allPositionsWithin)
            {
                if (tilemap.GetTile(pos))
                {
                    var worldPos = tilemap.layoutGrid.CellToWorld(pos);

                    if (worldPos.x < leftBottom.x)
                    {
                        leftBottom.x = worldPos.x;
                    }

                    if (worldPos.y < leftBottom.y)
                    {
                        leftBottom.y = worldPos.y;
                    }

                    if (worldPos.x > rightTop.x)
                    {
                        rightTop.x = worldPos.x;
                    }

                    if (worldPos.y > rightTop.y)
                    {
                        rightTop.y = worldPos.y;
                    }
                }
            }
        }
    }
}
