/*
 * Fills a box's description lines from the black_market config. Every text slot is hidden first,
 * then one slot per configured text id is shown with its localized text, so slots beyond the id
 * count stay hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxTextGroup : MonoBehaviour {
    public BOX_TYPE boxType;

    public Transform[] textRootArray = new Transform[3];
    public Text[] textArray = new Text[3];

    public void SetData () {
        foreach (var item in textRootArray)
        {
            item.gameObject.SetActive(false);
        }

        var window = UIMixedManager.GetUI<BlackMarketWindow>();
        MConfig.conf_black_market cfg = MConfig.Config.black_market[(int)boxType];
        // The config must list no more text ids than there are slots in both arrays.
        for (int i = 0; i < cfg.text_ids.Count; i++)
        {
            textRootArray[i].gameObject.SetActive(true);
            textArray[i].text = Singleton<LanguageHelper>.Instance.GetText(cfg.text_ids[i]);
        }
    }
}
