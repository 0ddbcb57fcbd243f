/*
 * Makes a costume icon in the list clickable. On click, an unlocked item copies its sprite and
 * info into the linked part-preview slot and puts its full-size sprite on the player preview.
 * SetOnClick must be called first to set both targets.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeItem : CostumeIconBase
{
    public Image lockedImage;
    public CostumeIconBase linkedTarget;
    public CostumePlayerPreview playerPreview;

    protected override void OnInit()
    {
        base.OnInit();
        if(lockedImage != null)
        {
            lockedImage.enabled = false;
        }
    }

    public void SetOnClick(CostumeIconBase linkedTarget, CostumePlayerPreview playerPreview)
    {
        this.linkedTarget = linkedTarget;
        this.playerPreview = playerPreview;
        // The handler is added with +=, so each SetOnClick call adds one more subscription.
        onSingleClickCallback += OnSingleClick;
    }

    public void OnSingleClick(GameObject go)
    {
        if (lockedImage.enabled)
        {
            return;
        }

        linkedTarget.gameObject.SetActive(true);
        linkedTarget.SetIconData(image.sprite, info);

        // Body skins stop after the slot is updated and don't change the player preview.
        if(info.costumeType == COSTUME_PART_TYPE.BODY_SKIN)
        {
            return;
        }

        if(info.costumeType == COSTUME_PART_TYPE.HEAD_SKIN)
        {
            // A head skin also puts its paired body skin on the player, using cfgBodyID and the
            // sprite stored by SetIconData.
            playerPreview.SetPart(info.costumeType, info.cfgID, spHeadSkinPlayerCostume);
            playerPreview.SetPart(COSTUME_PART_TYPE.BODY_SKIN, cfgBodyID, spBodySkinPlayerCostume);
        }
        else
        {
            playerPreview.SetPart(info.costumeType, info.cfgID, spNormalPlayerCostume); 
        }
    }
}
