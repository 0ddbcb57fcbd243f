/*
 * Keeps one screen-edge indicator for each other player, keyed by a ushort, plus one for a
 * treasure position. OnPosChanged hides a player's indicator while that player's world position
 * projects inside the screen. Otherwise it shows the indicator and passes it the normalized
 * direction from localPlayer. OnDead(key) removes one indicator. The PlayerDieEnd handler and
 * Clear destroy the player indicators and the treasure indicator. Every method reads the
 * dictionary that Start creates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OtherPlayerIndicatorManager : MMonoBehaviour
{
    /// <summary>
    /// Only the first instance to run Awake is stored here; later instances leave it unchanged.
    /// </summary>
    public static OtherPlayerIndicatorManager instance;
    public Player localPlayer;
    public GameObject indicatorPrefab;
    OtherPlayerIndicator treaSure;
    Dictionary<ushort, OtherPlayerIndicator> otherPlayerIndicatorDic;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        otherPlayerIndicatorDic = new Dictionary<ushort, OtherPlayerIndicator>();

        RegisterEvent(EventID.PlayerDieEnd, OnDead);

    }

    public void Clear()
    {
        foreach (var value in otherPlayerIndicatorDic.Values)
        {
            if (value != null)
            {
                Destroy(value.gameObject);
            }
        }
        otherPlayerIndicatorDic.Clear();
        TreasureGuidReset();
    }

    public void OnInitOtherPlayer(ushort key, Vector3 pos)
    {
        GameObject go = Instantiate(indicatorPrefab, transform);

        // If the key is already present, it keeps its first indicator.
        if (!otherPlayerIndicatorDic.ContainsKey(key))
        {
            otherPlayerIndicatorDic.Add(key, go.GetComponent<OtherPlayerIndicator>());
        }

        OnPosChanged(key, pos);
    }

    public void OnPosChanged(ushort key, Vector3 pos)
    {
        if (otherPlayerIndicatorDic.ContainsKey(key))
        {
            Vector3 vpos = MCamera.instance.ca.WorldToScreenPoint(pos);
            // On screen means 0 <= x < Screen.width and 0 <= y < Screen.height. With a width of
            // 1920, x = 1919 hides the indicator and x = 1920 shows it.
            if ((vpos.x >= 0) && (vpos.x < Screen.width) &&
                (vpos.y >= 0) && (vpos.y < Screen.height))
            {
                otherPlayerIndicatorDic[key].Hide();
                return;
            }
            else
            {
                otherPlayerIndicatorDic[key].Show();
                // The direction is in world space and normalized before being passed on. With the
                // local player at the origin and the target at (3,0,4), it is (0.6,0,0.8).
                Vector3 direction = pos - localPlayer.gameObject.transform.position;
                direction.Normalize();
                otherPlayerIndicatorDic[key].SetRectTransform(direction);
            }
        }
    }

    public void OnDead(ushort key)
    {
        // Unknown keys are ignored, and so are entries holding null; a null entry stays in the
        // dictionary.
        if(otherPlayerIndicatorDic.ContainsKey(key) && otherPlayerIndicatorDic[key] != null)
        {
            Destroy(otherPlayerIndicatorDic[key].gameObject);
            otherPlayerIndicatorDic.Remove(key);
        }
    }

    void OnDead(params object[] args)
    {
       // The loop runs over a ToList copy, so entries can be removed from the dictionary inside
       // it. Null values are skipped and left in place.
       foreach(var value in otherPlayerIndicatorDic.ToList())
        {
            if (value.Value != null)
            {
                Destroy(value.Value.gameObject);
                otherPlayerIndicatorDic.Remove(value.Key);
            }
        }
        TreasureGuidReset();
    }




    public void OnLookAtTreasurePos(Vector3 pos)
    {
        // The first call only creates the treasure indicator, activates this object and sets the
        // Animator's Play bool. Pointing starts with the next call.
        if (treaSure == null)
        {
            treaSure = Instantiate(indicatorPrefab, transform).GetComponent<OtherPlayerIndicator>();
            gameObject.SetActive(true);
            GameObject go = treaSure.gameObject;
            Animator animator = go.GetComponent<Animator>();
            animator.SetBool("Play", true);
        }
        else
        {
            Vector3 vpos = MCamera.instance.ca.WorldToScreenPoint(pos);
            if ((vpos.x >= 0) && (vpos.x < Screen.width) &&
                (vpos.y >= 0) && (vpos.y < Screen.height))
            {
                treaSure.Hide();
                return;
            }
            else
            {
                treaSure.Show();
                Vector3 direction = pos - localPlayer.gameObject.transform.position;
                direction.Normalize();
                treaSure.SetRectTransform(direction);
            }
        }
    }


    public void TreasureGuidReset()
    {
        // treaSure is not nulled here. Unity's overloaded null check reports a destroyed object as
        // null, so once the destroy completes, the next OnLookAtTreasurePos call creates a new
        // indicator.
        if(treaSure != null)
        {
            Destroy(treaSure.gameObject);
        }
    }
}
