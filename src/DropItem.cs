/*
 * A ground item drop. On Start it scatters through ShowMoving, and when that first tween ends it
 * spawns a marker from the "quality" pool that matches info.quality. SetIcon can swap its sprite
 * for the icon configured for the item. DestroyDropItem returns the marker to the pool and removes
 * the drop from the local player by item index. It can also raise a fly-to-coin or fly-to-bag UI
 * event with the sprite and position, and then destroys the object. OnDestroy despawns a marker
 * that is still active.
 */
using PathologicalGames;
using UnityEngine;

public class DropItem : DropItemBase
{
    public MPsDropInfo info;
    private static string stringQuality = "quality";
    public Transform prefabQualityWhite;
    public Transform prefabQualityBlue;
    public Transform prefabQualityPurple;
    public Transform prefabQualityGold;

    private Transform qualityObject;

    private void Start()
    {
        ShowMoving(() =>
        {
            // Quality 1 to 4 picks the white, blue, purple or gold marker. Any other value spawns
            // nothing, so qualityObject stays null and both despawn paths skip it.
            switch (info.quality)
            {
                case 1:
                    qualityObject =
                        PoolManager.Pools[stringQuality].Spawn(prefabQualityWhite, transform.position,
                            Quaternion.identity);
                    break;
                case 2:
                    qualityObject =
                        PoolManager.Pools[stringQuality].Spawn(prefabQualityBlue, transform.position,
                            Quaternion.identity);
                    break;
                case 3:
                    qualityObject =
                        PoolManager.Pools[stringQuality].Spawn(prefabQualityPurple, transform.position,
                            Quaternion.identity);
                    break;
                case 4:
                    qualityObject =
                        PoolManager.Pools[stringQuality].Spawn(prefabQualityGold, transform.position,
                            Quaternion.identity);
                    break;
            }
        });
    }

    //--创建装备图标
    public void SetIcon()
    {
        //-- 获取configitem的icon id
        int iconId = MConfig.Config.item.dic[info.itemId].icon;

        //-- 利用资源管理器的接口去加载icon
        Sprite icon = ResourceManager.LoadPngFromBundle("equipment", iconId, null) as Sprite;
        // When the bundle gives no sprite, the SpriteRenderer keeps the sprite it already had.
        if (icon != null)
            GetComponent<SpriteRenderer>().sprite = icon;
    }

    /// <summary>
    /// Pass fly as false to remove the drop without any UI flight; the pool and player bookkeeping
    /// run either way.
    /// </summary>
    public void DestroyDropItem(bool fly = true)
    {
        if (qualityObject != null)
        {
            PoolManager.Pools[stringQuality].Despawn(qualityObject);
        }

        MPlayerManager.instance.localPlayer.RemoveDrop(info.itemIndex);

        if(fly)
        {
            // Coins fly to the coin counter and every other item flies to the bag. Both events
            // take the drop's current sprite and world position.
            if(info.itemId == (int)ItemType.COIN)   //如果是金币
            {
                EventManager.CallEvent(EventID.MainWindowFlyToCoin, GetComponent<SpriteRenderer>().sprite, transform.position);
            }
            else
            {
                EventManager.CallEvent(EventID.MainWindowFlyToBag, GetComponent<SpriteRenderer>().sprite, transform.position);
            }
        }
        

        // Uses Unity's overloaded null check, which reports a destroyed component or GameObject as
        // null.
        if(this != null && gameObject != null)
            Destroy(gameObject);
    }

    private void OnDestroy()
    {
        // Checks activeSelf as well as null, so a marker that DestroyDropItem already despawned,
        // and that is no longer active, is not despawned a second time.
        if(qualityObject != null && qualityObject.gameObject.activeSelf)
        {
            PoolManager.Pools[stringQuality].Despawn(qualityObject);
        }
    }
}
