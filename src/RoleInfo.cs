/*
 * Fills the role detail panel for one hero: three skill slots, four stat bars scaled from config
 * values, and a costume model. It then shows either the attribute panel with the OK button, or the
 * unlock conditions. A hero counts as unlocked when it has no conditions, or when every condition
 * names a hero whose highest level in player data is at least the required level.
 */
using MConfig;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RoleInfo: MonoBehaviour
{
    public DefaultSkillInfo[] skillInfos = new DefaultSkillInfo[3];

    public GameObject costumeRoot;

    public RectTransform atk;
    public RectTransform def;
    public RectTransform spd;
    public RectTransform spt;

    public GameObject attrInfoRoot;

    public Text infoTitle;
    public GameObject unlockInfoRoot;

    public GameObject OKButton;

    /// <summary>
    /// Stat value that fills a bar: 100 gives an x-scale of 1, and 50 gives 0.5.
    /// </summary>
    private const float baseValue = 100.0f;

    private bool unlocked = false;

    public void SetValues(int heroID, GameObject costumePrefab)
    {
        MConfig.conf_hero_default_ui data = MConfig.Config.hero_default_ui[heroID];

        skillInfos[0].SetData(data.exclusive, heroID);
        skillInfos[1].SetData(data.exclusive1, heroID);
        skillInfos[2].SetData(data.exclusive2, heroID);

        atk.localScale = new Vector3((float)data.atk / baseValue, atk.localScale.y, atk.localScale.z);
        def.localScale = new Vector3((float)data.def / baseValue, def.localScale.y, def.localScale.z);
        spd.localScale = new Vector3((float)data.spd / baseValue, spd.localScale.y, spd.localScale.z);
        spt.localScale = new Vector3((float)data.spt / baseValue, spt.localScale.y, spt.localScale.z);

        //选中角色 show实体
        if(costumeRoot.transform.childCount > 0)
        {
            Transform costume = costumeRoot.transform.GetChild(0);
            if (costume != null)
            {
                UnityEngine.Object.Destroy(costume.gameObject);
            }
        }

        GameObject costumeObj = GameObject.Instantiate(costumePrefab, Vector3.zero, Quaternion.identity, costumeRoot.transform);
        costumeObj.transform.localPosition = Vector3.zero;
        costumeObj.transform.localScale = Vector3.one * 500;

        CostumeController controller = costumeObj.GetComponent<CostumeController>();
        controller.InitDefaultCostume(heroID);

        if (Config.hero[heroID].unlock_conditions.Count == 0)
        {
            unlocked = true;
        }
        else
        {
            // Example: conditions (hero 2, lv 10) and (hero 3, lv 5) need entries of at least 10
            // for hero 2 and at least 5 for hero 3. One entry short, or one absent, keeps the hero
            // locked.
            unlocked = Config.hero[heroID].unlock_conditions.All(condition => DataMgr.playerData.dicRolesHighLevel.ToList().Any(heroHighLevel => heroHighLevel.Key == condition.id && heroHighLevel.Value >= condition.lv));
        }

        if (unlocked)
        {

            attrInfoRoot.SetActive(true);
            unlockInfoRoot.SetActive(false);

            infoTitle.text = "角色属性";
            OKButton.SetActive(true);
        }
        else
        {
            attrInfoRoot.SetActive(false);
            unlockInfoRoot.SetActive(true);

            infoTitle.text = "解锁条件";

            // The condition rows are rebuilt only while locked; when unlocked, the hidden root
            // keeps whatever rows it had before.
            unlockInfoRoot.GetComponent<UnlockInfoRoot>().SetData(heroID);
            OKButton.SetActive(false);
        }

    }
}
