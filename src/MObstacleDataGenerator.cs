/*
 * Collects a key for every filled cell of the obstacle tilemaps on this object and its children
 * into one set. GetObstacleIndexes passes each Tilemap to AddIndexes, which keeps only maps that
 * pass IsObstacle and turns each tile position into a key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class MObstacleDataGenerator : MonoBehaviour
{
    Vector3 offset = new Vector3(0.25f, 0.25f, 0f);

    public HashSet<int> GetObstacleIndexes()
    {
        HashSet<int> indexes = new HashSet<int>();

        AddIndexes(transform.GetComponent<Tilemap>(), ref indexes);

        Tilemap[] maps = GetComponentsInChildren<Tilemap>();
        for (int i = 0; i < maps.Length; ++i)
        {
            AddIndexes(maps[i], ref indexes);
        }
        return indexes;
    }

    bool IsObstacle(Transform t)
    {
        if (t.GetComponent<TilemapCollider2D>() && t.GetComponent<Tilemap>())
        {
            int layer = t.gameObject.layer;
            int wallLayer = LayerMask.GetMask("Wall");
            int obstacleLayer = LayerMask.GetMask("Obstacle");

            // A layer matches when its bit is set in either mask, e.g. layer 8 tests bit 1 << 8 =
            // 256.
            if ((wallLayer & (1 << layer)) != 0 || (obstacleLayer & (1 << layer)) != 0)
            {
                return true;
            }
        }
        return false;
    }

    void AddIndexes(Tilemap tilemap, ref HashSet<int> indexes)
    {
        if (tilemap && IsObstacle(tilemap.transform))
        {
            int index = 0;
            foreach (var pos in tilemap.cellBounds.allPositionsWithin)
            {
                if (tilemap.GetTile(pos))
                {
                    // The base is this component's position, not the tilemap's own position, plus
                    // the 0.25 offset.
                    Vector3 p = transform.position + offset;
                    p = p + tilemap.layoutGrid.CellToWorld(pos);

                    print(p);

                    int rX = Mathf.RoundToInt(p.x);
                    int rY = Mathf.RoundToInt(p.y);
                    // Rounded world coordinates make one key, e.g. p = (3.25, 5.25) gives 2048 * 5
                    // + 3 = 10243; the set keeps each key once.
                    index = 2048 * rY + rX;
                    indexes.Add(index);
                }
            }
        }
    }
}
