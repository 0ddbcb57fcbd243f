/*
 * Holds the seven part-preview slots, fills them from a list of worn costume ids, and tracks the
 * slot that belongs to the selected tab. InitCostume clears every slot and sets each resetID to 0,
 * then fills the slot for each non-weapon id and stores that id as its resetID. The lazily built
 * PartTypeMapToPart maps preview types to slots and is also used by CostumeScrollView to link
 * items to slots.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CostumePartPreviewManager : MonoBehaviour
{
    public CostumePartPreivew decoration;
    public CostumePartPreivew skin;
    public CostumePartPreivew cloth;
    public CostumePartPreivew eyes;
    public CostumePartPreivew faceMask;
    public CostumePartPreivew hair;
    public CostumePartPreivew hat;
    [HideInInspector]
    public CostumePartPreivew activedPart;
    Dictionary<COSTUME_PART_PREVIEW_TYPE, CostumePartPreivew> partTypeMapToPart;

    public Dictionary<COSTUME_PART_PREVIEW_TYPE, CostumePartPreivew> PartTypeMapToPart
    {
        get
        {
            // Built on first access from the inspector fields.
            if(partTypeMapToPart == null)
            {
                partTypeMapToPart = new Dictionary<COSTUME_PART_PREVIEW_TYPE, CostumePartPreivew>();
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.SKIN, skin);
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.CLOTH, cloth);
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.DECORATION, decoration);
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.EYES, eyes);
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.FACE_MASK, faceMask);
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.HAIR, hair);
                partTypeMapToPart.Add(COSTUME_PART_PREVIEW_TYPE.HAT, hat);
            }
            return partTypeMapToPart;
        }
    }

    void Awake()
    {
        EventManager.RegisterEvent(EventID.CostumeTabSelected, OnTabSelected);
    }

    public void Clear()
    {
        decoration.Clear();
        skin.Clear();
        cloth.Clear();
        eyes.Clear();
        faceMask.Clear();
        hair.Clear();
        hat.Clear();
    }

    public void InitCostume(int[] costumeIDs)
    {
        Clear();
        decoration.resetID = 0;
        skin.resetID = 0;
        cloth.resetID = 0;
        eyes.resetID = 0;
        faceMask.resetID = 0;
        hair.resetID = 0;
        hat.resetID = 0;

        foreach (int id in costumeIDs)
        {
            MConfig.conf_costume costumeData = MConfig.Config.costume[id];
            // Weapon ids have no preview slot, so they are skipped.
            if (costumeData.part == (int)COSTUME_PART_TYPE.WEAPON)
            {
                continue;
            }

            // The cast depends on each costume part value matching a COSTUME_PART_PREVIEW_TYPE
            // key. A part with no entry throws KeyNotFoundException.
            CostumePartPreivew part = PartTypeMapToPart[(COSTUME_PART_PREVIEW_TYPE)costumeData.part];
            part.gameObject.SetActive(true);
            part.SetIconData(id);
            part.resetID = id;
        }
        // Hat is the default active slot, matching the HAT type that CostumeScrollView starts on.
        activedPart = hat;
    }

    public void ResetAll()
    {
        // Reads the backing field, not the property, so the dictionary must already have been
        // built by an earlier PartTypeMapToPart access. It loops over a copy of the keys, and each
        // slot either restores its resetID or clears.
        partTypeMapToPart.Keys.ToList().ForEach(key =>
        {
            partTypeMapToPart[key].OnResetClick(null);
        });
        
    }

    void OnTabSelected(params object[] args)
    {
        // args[1] is the selected CostumeTab, and its preview type picks the active slot.
        CostumeTab tab = (CostumeTab)args[1];
        activedPart = PartTypeMapToPart[tab.currentPreviewType];
    }
}
