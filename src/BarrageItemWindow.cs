/*
 * Singleton window that spawns barrage lines from a pool at a random height between two marker
 * transforms and supplies the x position they fly to. Start caches the markers' anchored
 * positions, so CreateItem and GetEndPosition rely on Start having run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PathologicalGames;

public class BarrageItemWindow : UIWindowBase
{
    public static BarrageItemWindow instance;

    public Transform spawnUpPosition;
    public Transform spawnDownPosition;
    public Transform endPosition;

    private Vector3 upScreenPosition;
    private Vector3 downScreenPosition;
    private Vector3 flyEndPosition;

    public string stringBarrage = "BarragePool";

    private void Awake()
    {
        // Only the first instance is kept; a later one does not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        upScreenPosition = spawnUpPosition.GetComponent<RectTransform>().anchoredPosition;
        downScreenPosition = spawnDownPosition.GetComponent<RectTransform>().anchoredPosition;

        flyEndPosition = endPosition.GetComponent<RectTransform>().anchoredPosition;
    }

    public void CreateItem(string text)
    {
        // Start height is random between the down and up markers, e.g. y from -100 to 200; x
        // always comes from the down marker. Despite its name, endY is the start height.
        float endY = Random.Range(downScreenPosition.y, upScreenPosition.y);
        Vector3 startPos = new Vector3(downScreenPosition.x, endY, 0);

        Transform trans = PoolManager.Pools[stringBarrage].Spawn(PrefabManager.instance.barragePrefab);
        trans.localPosition = startPos;
        // worldPositionStays false keeps startPos as a local position under this window.
        trans.SetParent(transform,false);

        BarrageItem item = trans.GetComponent<BarrageItem>();
        item.SetText(text);
    }

    public Vector2 GetEndPosition()
    {
        return flyEndPosition;
    }
}
