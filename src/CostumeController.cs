using System.Collections.Generic;
using MConfig;
using UnityEngine;

/// <summary>
/// Shows a character made of costume parts, one SpriteRenderer per part, and keeps the costume id
/// each part wears (0 for an empty part). Sprites come from the "playercostume" bundle, in the
/// part's sub folder.
/// </summary>
public class CostumeController : MonoBehaviour
{
    /// <summary>
    /// Bundle sub folder of each part, shared by the "playercostume" and "playercostumeicon"
    /// bundles.
    /// </summary>
    public static Dictionary<COSTUME_PART_TYPE, string> partTypeMapToSubPath = new Dictionary<COSTUME_PART_TYPE, string>()
    {
        { COSTUME_PART_TYPE.HEAD_SKIN, "head_skin" },
        { COSTUME_PART_TYPE.HAIR, "hair" },
        { COSTUME_PART_TYPE.EYES, "eyes" },
        { COSTUME_PART_TYPE.FACE_MASK, "face_mask" },
        { COSTUME_PART_TYPE.HAT, "hat" },
        { COSTUME_PART_TYPE.BODY_SKIN, "body_skin" },
        { COSTUME_PART_TYPE.CLOTH, "cloth" },
        { COSTUME_PART_TYPE.DECORATION, "decoration" },
        { COSTUME_PART_TYPE.WEAPON, "weapon" },
    };

    public SpriteRenderer headSkin;
    public SpriteRenderer hair;
    public SpriteRenderer eyes;
    public SpriteRenderer faceMask;
    public SpriteRenderer hat;
    public SpriteRenderer bodySkin;
    public SpriteRenderer cloth;
    public SpriteRenderer decoration;
    public SpriteRenderer weapon;

    Dictionary<COSTUME_PART_TYPE, int> partTypeMapToID;
    Dictionary<COSTUME_PART_TYPE, SpriteRenderer> partTypeMapToRenderer;

    /// <summary>
    /// Costume id worn on every part; each part has an entry, 0 while it is empty.
    /// </summary>
    public Dictionary<COSTUME_PART_TYPE, int> PartTypeMapToID
    {
        get
        {
            if (partTypeMapToID == null)
            {
                partTypeMapToID = new Dictionary<COSTUME_PART_TYPE, int>();
                foreach (COSTUME_PART_TYPE type in System.Enum.GetValues(typeof(COSTUME_PART_TYPE)))
                {
                    partTypeMapToID.Add(type, 0);
                }
            }
            return partTypeMapToID;
        }
    }

    Dictionary<COSTUME_PART_TYPE, SpriteRenderer> PartTypeMapToRenderer
    {
        get
        {
            if (partTypeMapToRenderer == null)
            {
                partTypeMapToRenderer = new Dictionary<COSTUME_PART_TYPE, SpriteRenderer>();
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.HEAD_SKIN, headSkin);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.HAIR, hair);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.EYES, eyes);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.FACE_MASK, faceMask);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.HAT, hat);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.BODY_SKIN, bodySkin);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.CLOTH, cloth);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.DECORATION, decoration);
                partTypeMapToRenderer.Add(COSTUME_PART_TYPE.WEAPON, weapon);
            }
            return partTypeMapToRenderer;
        }
    }

    /// <summary>
    /// Empties every part, then puts on each id of the list. A part the list does not name stays
    /// empty.
    /// </summary>
    public void InitCostume(List<int> costumeIds)
    {
        foreach (COSTUME_PART_TYPE type in System.Enum.GetValues(typeof(COSTUME_PART_TYPE)))
        {
            SetPart(type, 0, null);
        }
        foreach (int id in costumeIds)
        {
            SetPart(id);
        }
    }

    /// <summary>
    /// The look a role starts with, from its hero_default_ui row.
    /// </summary>
    public void InitDefaultCostume(int roleId)
    {
        conf_hero_default_ui hero = Config.hero_default_ui[roleId];
        InitCostume(new List<int>()
        {
            hero.headSkin, hero.bodySkin, hero.hair, hero.eyes, hero.faceMask, hero.hat, hero.cloth, hero.decoration
        });
    }

    /// <summary>
    /// Puts on one costume: its part comes from the costume config. Id 0 means nothing to wear.
    /// </summary>
    public void SetPart(int id)
    {
        if (id == 0)
        {
            return;
        }
        COSTUME_PART_TYPE part = (COSTUME_PART_TYPE)Config.costume[id].part;
        Sprite sprite = ResourceManager.LoadPngFromBundle("playercostume", "c_", id, partTypeMapToSubPath[part]) as Sprite;
        SetPart(part, id, sprite);
    }

    /// <summary>
    /// Records the id for the part and shows the sprite; id 0 with a null sprite empties the part.
    /// </summary>
    public void SetPart(COSTUME_PART_TYPE part, int id, Sprite sprite)
    {
        PartTypeMapToID[part] = id;
        PartTypeMapToRenderer[part].sprite = sprite;
    }

    /// <summary>
    /// Makes every part visible only inside a SpriteMask, for previews drawn inside a masked UI
    /// frame.
    /// </summary>
    public void SetShowInSpriteMask()
    {
        foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
        {
            sr.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        }
    }
}
