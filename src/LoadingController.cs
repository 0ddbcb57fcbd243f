/*
 * Sets the loading screen's tip text from a language id, given directly or picked at random from
 * the loading_tips table, and offers a coroutine that simply waits LimitSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
	public Text txtTips;
	[Range(0,3)]
	public float LimitSeconds=1;

	public void SetData(int id){
		txtTips.text = Singleton<LanguageHelper>.Instance.GetText (id);
	}

	public void SetTipsRandom(){
		// The integer Random.Range excludes its upper bound, so with 3 tips it picks 1, 2 or 3;
		// the table's keys are read as running from 1 to the count.
		int randomID = UnityEngine.Random.Range (1, MConfig.Config.loading_tips.dic.Keys.Count+1);
		SetData (MConfig.Config.loading_tips [randomID].lang_id);
	}

	public IEnumerator WaitTimeLimit(){
		yield return new WaitForSeconds (LimitSeconds);
	}
}
