/*
 * One slot in the recovering list. Setting data loads the weapon's equipment icon. SetTime shows
 * the time left against a given current time and shows the button once it reaches zero. The button
 * asks to finish recovery only when the bag has an empty location.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponEnergyRecoveringItem : MMonoBehaviour
{
    public Text txtName;
    public Image imgIcon;
    public Text txtTime;
    public MButton btnOk;

    MPsEnergyRecoverItem _data;

    // Start is called before the first frame update
    void Start()
    {
        btnOk.onClickUp += OnOk;
    }

    void OnOk(GameObject go)
    {
        // Without an empty bag location the click does nothing.
        if(DataMgr.bagData.HasEmptyLocation())
        {
            MPtEnergyRecoverFinish.Send(MProtocolManager.SendByteBuffer, data.itemKey);
        }
        
    }

    public MPsEnergyRecoverItem data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;

            // The item key must exist in itemData.items; the icon is loaded by that entry's item
            // id.
            var item = DataMgr.itemData.items[value.itemKey];
            Sprite sprite = ResourceManager.LoadPngFromBundle("equipment", item.itemId) as Sprite;
            imgIcon.sprite = sprite;
        }
    }

    public void SetTime(uint time)
    {
        uint endTime = data.endTime;
        // The difference is computed as uint, cast to int and clamped at 0. Example: endTime 1000
        // and time 940 shows 60; time 1005 wraps, casts to -5 and shows 0.
        int txt = Mathf.Max((int)(endTime - time), 0);
        txtTime.text = txt.ToString();

        if(txt == 0)
        {
            btnOk.gameObject.SetActive(true);
        }
        else
        {
            btnOk.gameObject.SetActive(false);
        }
    }


}
