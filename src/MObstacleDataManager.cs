/*
 * Builds obstacle cell keys by walking each direct child of this object, then writes them to a
 * text file as a bracketed, comma-separated list. GenerateData drives the walk, GetObstacleIndexes
 * hands Tilemaps to AddIndexes, and AddIndexes keeps only the maps that IsObstacle accepts on the
 * Wall or Obstacle layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class MObstacleDataManager : MonoBehaviour
{
    private Vector3 offset = new Vector3(0.25f, 0.25f, 0f);

    public void GenerateData()
    {
        HashSet<int> indexSet = new HashSet<int>();

        int childCount = transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            GetObstacleIndexes(t, ref indexSet);
        }

        string line = string.Empty;
        // The writer creates or overwrites the file, so an empty set still writes the opening and
        // closing bracket lines.
        using (System.IO.StreamWriter file = new System.IO.StreamWriter(@"Assets/Resources/map/obstacle.txt"))
        {
            line = string.Format("\t[");
            file.WriteLine(line);
            int[] indexArray = new int[indexSet.Count];
            // Entries follow HashSet enumeration order and are not sorted.
            indexSet.CopyTo(indexArray);
            for (int i = 0; i < indexArray.Length; ++i)
            {
                // Only the first entry has no leading comma, e.g. keys 3 and 10243 give the lines
                // "3" and ",10243".
                if (i == 0)
                {
                    line = string.Format("\t\t{0}", indexArray[i]);
                }
                else
                {
                    line = string.Format("\t\t,{0}", indexArray[i]);
                }

                file.WriteLine(line);
            }


            line = string.Format("\t];");
            file.WriteLine(line);
        }
    }

    public HashSet<int> GetObstacleIndexes(Transform t, ref HashSet<int> indexes)
    {
        AddIndexes(t.GetComponent<Tilemap>(), ref indexes);

        // This searches under this component, not under t, so each call rescans the whole
        // hierarchy, including this object itself; repeated keys collapse in the set.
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
                    // Here the tilemap's own position is the base, and the 0.25 offset is added
                    // before rounding.
                    Vector3 p = tilemap.transform.position + offset;
                    p = p + tilemap.layoutGrid.CellToWorld(pos);

                    int rX = Mathf.RoundToInt(p.x);
                    int rY = Mathf.RoundToInt(p.y);
                    // With p = (3.25, 5.25), rX = 3 and rY = 5, so the key is 2048 * 5 + 3 =
                    // 10243.
                    index = 2048 * rY + rX;
                    indexes.Add(index);
                }
            }
        }
    }
}
