/*
 * Renders one drawn reward card: an item or costume icon with a quality frame, a name and an
 * optional gem count. It then plays a reveal animation chosen by quality. SetItem or SetCostume
 * must run before ShowAnimation, since they record the quality that picks the trigger.
 * ShowAnimation sets the animator speed, and ResetAnimationSpeed puts it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawItem : MonoBehaviour 
{
    public Image qualityImage;
    /// <summary>
    /// Sized to the number of Quality values; the config's quality number indexes it directly.
    /// </summary>
    public Sprite[] qualitySprites =new Sprite[System.Enum.GetValues(typeof(Quality)).Length];
    public Image iconImage;
    public Image iconImage2;
    public Text nameText;
    public Text gemText;

    public Image dropImage;
    public GameObject topGameobject;
    public Animator animator;

    private Quality quality;
    private BOX_TYPE boxType;
    public void SetItem ( int itemCfgId ,BOX_TYPE boxType, params object[] args)
    {
        int gemCount = 0;

        //宝石数量
        if (args.Length > 0) 
        {
            gemCount = (int)args[0];
            Debug.Log(gemCount + "    宝石数量");
            this.gemText.text = gemCount.ToString(); 
        }


        // Falls back to a generic icon when the item has no equipment sprite.
        Sprite sprite = ResourceManager.LoadPngFromBundle("equipment", itemCfgId) as Sprite;
        if (sprite == null)
        {
            sprite = ResourceManager.LoadPngFromBundle("icon_item", "ICON", 1) as Sprite; //读不到图片
        }
        this.iconImage.sprite = sprite;

        MConfig.conf_item cfg = MConfig.Config.item[itemCfgId];
        this.qualityImage.sprite = this.qualitySprites[cfg.quality];

        this.nameText.text = Singleton<LanguageHelper>.Instance.GetText(cfg.name);
        this.iconImage2.enabled = false;

        this.quality = (Quality)cfg.quality;
        this.boxType = boxType;
    }

    public void SetCostume(int costumeCfgId, BOX_TYPE boxType)
    {
        MConfig.conf_costume cfg = MConfig.Config.costume[costumeCfgId];
        this.qualityImage.sprite = this.qualitySprites[cfg.quality];
        this.nameText.text = string.Empty;

        // Costume icons are looked up in a sub path chosen by the part type.
        string result = CostumeController.partTypeMapToSubPath[(COSTUME_PART_TYPE)cfg.part];
        this.iconImage.sprite = ResourceManager.LoadPngFromBundle("playercostumeicon", "c_", costumeCfgId, result) as Sprite;     
        this.iconImage2.enabled = false;

        this.quality = (Quality)cfg.quality;
        this.boxType = boxType;
    }

    public void ShowAnimation( float speed )
    {
        animator.speed = speed;
        // Purple and gold cards fire a background trigger plus a highlight trigger; any other
        // quality fires only show_normal.
        switch ( this.quality )
        {
            case Quality.QUALITY_PURPLE:
                animator.SetTrigger("show_purple_bg");
                animator.SetTrigger("show_good");
                break;
            case Quality.QUALITY_GOLD:
                animator.SetTrigger("show_gold_bg");
                animator.SetTrigger("show_great");
                break;
            default:
                animator.SetTrigger("show_normal");
                break;
        }
    }

    public void ResetAnimationSpeed()
    {
        animator.speed = 1f; 
    }
}
