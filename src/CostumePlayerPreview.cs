/*
 * Drives the on-screen costume character through a CostumeController that SetAllParts creates from
 * costumePrefab on first use. SetPart, GenerateIDList and both event handlers use that controller,
 * so SetAllParts must run first. Part clear and reset events are forwarded to the controller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CostumePlayerPreview : MonoBehaviour
{
    public GameObject costumePrefab;
    CostumeController costumeController;

    void Awake()
    {
        EventManager.RegisterEvent(EventID.CostumePartClear, OnPartClear);
        EventManager.RegisterEvent(EventID.CostumePartReset, OnPartReset);

    }

    /// <summary>
    /// Walks every COSTUME_PART_TYPE value and collects the controller's id for it. Ids of 0 are
    /// skipped as empty parts, so the result lists only the parts worn now.
    /// </summary>
    public List<int> GenerateIDList()
    {
        List<int> idList = new List<int>();
        foreach (COSTUME_PART_TYPE type in System.Enum.GetValues(typeof(COSTUME_PART_TYPE)))
        {
            int part = costumeController.PartTypeMapToID[type];
            if (part == 0)
            {
                continue;
            }
            idList.Add(part);
        }
        return idList;
    }

    public void SetAllParts(int [] ids)
    {
        if(costumeController == null)
        {
            GameObject cos = Instantiate<GameObject>(costumePrefab, transform);
            costumeController = cos.GetComponent<CostumeController>();
        }

        costumeController.InitCostume(ids.ToList());
    }

    public void SetPart(COSTUME_PART_TYPE part, int id, Sprite sp)
    {
        costumeController.SetPart(part, id, sp);
    }

    public void OnPartClear(params object[] args)
    {
        // The clear event sends a COSTUME_PART_PREVIEW_TYPE, which is cast here by its numeric
        // value.
        COSTUME_PART_TYPE part = (COSTUME_PART_TYPE)args[0];

        // A body skin is cleared only together with its head skin, further down.
        if(part == COSTUME_PART_TYPE.BODY_SKIN)
        {
            return;
        }

        costumeController.SetPart(part, 0, null);

        if(part == COSTUME_PART_TYPE.HEAD_SKIN)
        {
            costumeController.SetPart(COSTUME_PART_TYPE.BODY_SKIN, 0, null);
        }
    }

    void OnPartReset(params object[] args)
    {
        // Only the id in args[0] is used. The preview type in args[1] is ignored here.
        int id = (int)args[0];
        costumeController.SetPart(id);
    }
}
