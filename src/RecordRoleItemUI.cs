/*
 * One selectable role card. Awake finds its name text and costume root by child name. SetData sets
 * the role name, replaces the costume preview with one wearing the role's default costume and
 * decides whether the role is unlocked. A role with no unlock conditions is open. Otherwise every
 * condition needs a recorded high level, for the condition's role ID, at or above the condition's
 * level. Locked roles hide the preview and show the locker.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using MConfig;

public class RecordRoleItemUI : MonoBehaviour
{
    private Text _name;
    private GameObject costumeRoot;
    public GameObject roleLocker;
    public int roleId;
    private bool unlocked = false;
    public Text RoleName { get { return _name; } }

    static Func<conf_hero_unlock, bool> lc;

    void Awake()
    {
        // Requires child objects named "name" and "CostumeRoot".
        _name = transform.Find("name").GetComponent<Text>();
        costumeRoot = transform.Find("CostumeRoot").gameObject;
    }

    void Start()
    {
    }

    public void SetData(int id, GameObject costumePrefab)
    {
        roleId = id;

        switch (id)
        {
            case 1:
                _name.text = "战士";
                break;
            case 2:
                _name.text = "弓箭手";
                break;
            case 3:
                _name.text = "法师";
                break;
            case 4:
                _name.text = "牧师";
                break;
            case 5:
                _name.text = "忍者";
                break;
            default:
                break;
        }

        // As in RecordItemUI, only the first child is destroyed, and the destroy takes effect at
        // the end of the frame.
        if (costumeRoot.transform.childCount > 0)
        {
            Transform child = costumeRoot.transform.GetChild(0);
            if (child != null)
            {
                Destroy(child.gameObject);
            }
        }

        GameObject playerPreview = Instantiate(costumePrefab, Vector3.zero, Quaternion.identity, costumeRoot.transform);
        playerPreview.transform.localPosition = Vector3.zero;
        CostumeController costumeController = playerPreview.GetComponent<CostumeController>();
        costumeController.InitDefaultCostume(id);
        #region 解锁规则
        if (Config.hero[id].unlock_conditions.Count == 0) { unlocked = true; }
        else
        {
            unlocked = Config.hero[id].unlock_conditions.All(condition =>
            {
                var highLevels = DataMgr.playerData.dicRolesHighLevel;
                // With no high-level records every condition fails, so a role with any conditions
                // stays locked.
                if (highLevels == null || highLevels.Count == 0)
                {
                    return false;
                }
                // For example, a condition {id 1, lv 10} passes only when role 1's recorded high
                // level is 10 or more.
                return highLevels.ToList().Any(heroHighLevel => heroHighLevel.Key == condition.id && heroHighLevel.Value >= condition.lv);
            });
        }
        if (unlocked)
        {
            playerPreview.SetActive(true);
            roleLocker.SetActive(false);
        }
        else
        {
            playerPreview.SetActive(false);
            roleLocker.SetActive(true);
        }
        #endregion
    }
}
