using UnityEngine;

/// <summary>
/// Spawn marker placed in a map by hand; MMonsterSpawnGenerator writes out its position and area.
/// </summary>
public class MMonsterInfo : MonoBehaviour
{
    public int areaId;
}
