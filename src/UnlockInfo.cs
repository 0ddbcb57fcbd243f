/*
 * Shows one unlock condition row: the required hero's job name and level, in green with a fixed
 * suffix when met, in red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockInfo: MonoBehaviour
{
    public Text txtJob;
    public Text txtLv;

    private bool unlocked = false;

    public void SetData(int heroID, int lv, bool succeed)
    {
        // heroID is used as a key into job_class_lang, so each condition's id needs an entry
        // there.
        txtJob.text = Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[heroID].lang_id);
        txtLv.text = string.Format("LV:{0}", lv);

        if (succeed)
        {
            txtJob.color = Color.green;
            txtLv.color = Color.green;

            txtLv.text += "（已达成）";
        }
        else
        {
            txtJob.color = Color.red;
            txtLv.color = Color.red;
        }
    }
}
