/*
 * A scene-wide holder for prefabs and effect templates that are assigned in the Inspector and
 * reached through a static instance set in Start.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    /// <summary>
    /// Null until Start runs, so another object's Awake, or a Start that happens to run earlier,
    /// may read null here; a second PrefabManager overwrites the reference.
    /// </summary>
    public static PrefabManager instance;

    public GameObject dungeonStatisticDoor;
    public Transform aniBuffFinalSpeed;
    public Transform aniBuffSong;
    public Transform aniBuffDef;
    public Transform aniBuffDizzy;
    public Transform aniBuffFinalSpd;
    public Transform aniBuffPalsy;
    public Transform aniBuffSlow;
    public Transform aniBuffCrit;
    public Transform aniBuffSkillPower;
    public GameObject buffFrog;
    public ParticleSystem prefabHitCommon, prefabHitWeak, prefabHitFire, prefabHitWater, prefabHitWood;

    //Buffs
    public Transform buffFreeze;
    public Transform buffFire;
    public Transform buffDizzy;
    public Transform buffPalsy;
    public Transform buffSlow;

    public Transform monsterDead;
    public Transform bossDead;

    public GameObject barragePrefab;

    public GameObject commonItemPrefab;
    public GameObject mallItemPrefab;
    public GameObject tutorialDungeonGuide;
    /// <summary>
    /// Four entries by default; an array serialized in the Inspector replaces this initial one.
    /// </summary>
    public Sprite[] starSprites = new Sprite[4];


    private void Start()
    {
        instance = this;
    }
}
