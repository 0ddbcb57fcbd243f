// Stand-in for the Unity engine: UnityEngine.Tilemaps (Tilemap keeps tiles by cell, TileBase, and
// TilemapCollider2D: one cell-sized box per tile of the Tilemap on the same object).
// GridInformationType is declared by the project (src/Dungeon/DefineEnum.cs), not here.
using System;
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }

    public sealed class Tilemap : GridLayout
    {
        readonly Dictionary<Vector3Int, TileBase> m_Tiles = new Dictionary<Vector3Int, TileBase>();

        public Grid layoutGrid { get { return GetComponentInParent<Grid>(); } }

        /// <summary>
        /// Recomputed from the present tiles on each read, so it shrinks when tiles are removed;
        /// Unity's shrinks only after CompressBounds.
        /// </summary>
        public BoundsInt cellBounds
        {
            get
            {
                if (m_Tiles.Count == 0) return new BoundsInt();
                int minX = int.MaxValue, minY = int.MaxValue, minZ = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue, maxZ = int.MinValue;
                foreach (Vector3Int p in m_Tiles.Keys)
                {
                    minX = Math.Min(minX, p.x); minY = Math.Min(minY, p.y); minZ = Math.Min(minZ, p.z);
                    maxX = Math.Max(maxX, p.x); maxY = Math.Max(maxY, p.y); maxZ = Math.Max(maxZ, p.z);
                }
                return new BoundsInt(new Vector3Int(minX, minY, minZ), new Vector3Int(maxX - minX + 1, maxY - minY + 1, maxZ - minZ + 1));
            }
        }

        public TileBase GetTile(Vector3Int position)
        {
            TileBase t;
            return m_Tiles.TryGetValue(position, out t) ? t : null;
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) m_Tiles.Remove(position); else m_Tiles[position] = tile;
        }

        internal IEnumerable<Vector3Int> TilePositions { get { return m_Tiles.Keys; } }
    }

    public sealed class TilemapCollider2D : Collider2D
    {
        /// <summary>
        /// Every tile is a full cell box here; Unity shapes each by its tile's collider type:
        /// sprite, grid or none.
        /// </summary>
        internal override IEnumerable<KeyValuePair<Vector2, Vector2>> Boxes()
        {
            Tilemap map = GetComponent<Tilemap>();
            if (map == null) yield break;
            Grid grid = map.layoutGrid;
            Vector3 cell = grid != null ? grid.cellSize : Vector3.one;
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(cell.x * s.x) / 2f, Math.Abs(cell.y * s.y) / 2f);
            foreach (Vector3Int p in map.TilePositions)
            {
                Vector3 center = transform.TransformPoint(new Vector3((p.x + 0.5f) * cell.x, (p.y + 0.5f) * cell.y, 0f));
                yield return new KeyValuePair<Vector2, Vector2>(center, half);
            }
        }
    }
}
