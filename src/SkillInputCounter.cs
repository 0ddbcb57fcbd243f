using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a charge gauge for one skill button: while the button is held, each threshold in
/// levelTimeSeconds that elapses raises SkillGaugeChanged with a level counted from 1.
/// </summary>
public class SkillInputCounter : MonoBehaviour
{
	public int buttonID;
	public float timeCountSeconds;
	/// <summary>
	/// The gauge number of images. pay attention to correct order between time and image
	/// </summary>
	public Image[] gaugeImages=new Image[5];

	/// <summary>
	/// The number of level time seconds. pay attention to correct order between time and image
	/// </summary>
	public float[] levelTimeSeconds=new float[5];

	/// <summary>
	/// The Counter has Arrived Level
	/// </summary>
	public bool[] hasArrivedLevel;

	private float timeStart;
	private float timeEnd;

	void Start(){
		hasArrivedLevel=new bool[levelTimeSeconds.Length];
		EventManager.RegisterEvent(EventID.SkillStartCharge,StartCharge);
		EventManager.RegisterEvent(EventID.SkillEndCharge,EndCharge);
		EventManager.RegisterEvent(EventID.SkillButtonPointerExit,EndCharge);
		EventManager.RegisterEvent(EventID.SkillGaugeChanged,OnLevelChanged);
	}

	void OnDestroy(){
		EventManager.RemoveEvent(EventID.SkillStartCharge,StartCharge);
		EventManager.RemoveEvent(EventID.SkillEndCharge,EndCharge);
		EventManager.RemoveEvent(EventID.SkillButtonPointerExit,EndCharge);
		EventManager.RemoveEvent(EventID.SkillGaugeChanged,OnLevelChanged);
	}

	/// <summary>
	/// Raises the level changed event.
	/// </summary>
	/// <param name="args">Arguments. 0:int---skill index 1:int---level-----pay attention to count from 1</param>
	private void OnLevelChanged(params object[] args){
		int skillIndex = (int)args [0];
		if (this.buttonID != skillIndex) {
			return;
		}
		int level = (int)args [1];
		// Level is used directly as an index, so level 0 enables gaugeImages[0]; a level past the
		// last image, such as the 5 that the last of five thresholds raises, has none to enable.
		if (level >= gaugeImages.Length) {
			return;
		}
		gaugeImages [level].enabled = true;
	}

	/// <summary>
	/// Clear UI and flags
	/// </summary>
	private void Clear(){
		timeCountSeconds = 0;
		// A fresh array lets every threshold fire again on the next charge.
		hasArrivedLevel = new bool[this.levelTimeSeconds.Length];
		for (int i = 0; i < gaugeImages.Length; i++) {
			gaugeImages [i].enabled = false;
		}
	}

	/// <summary>
	/// Starts the charge.
	/// </summary>
	/// <param name="args">Arguments.0:int---index of skill</param>
	public void StartCharge(params object[] args){
		int _skillIndex=(int) args [0];
		if(_skillIndex!=buttonID){
			return;
		}

		// Stopping first keeps a repeated SkillStartCharge event from running two counters at once.
		StopAllCoroutines ();
		StartCoroutine (TimeCount());
	}

	/// <summary>
	/// End the charge.Stop count, Clear UI and flags
	/// </summary>
	/// <param name="args">Arguments.0:int---index of skill</param>
	public void EndCharge(params object[] args){
		int _skillIndex=(int) args [0];
		if(_skillIndex!=buttonID){
			return;
		}

		StopAllCoroutines ();
		Clear();
	}

	private IEnumerator TimeCount(){
		timeStart = Time.time;
		// Clear runs before the level 0 event, so the first gauge image is switched on by
		// OnLevelChanged after everything was hidden.
		Clear ();
		EventManager.CallEvent (
			EventID.SkillGaugeChanged, 
			this.buttonID,
			0
		);
		while (true) {
			timeEnd=Time.time;
			timeCountSeconds = timeEnd - timeStart;
			for (int i = 0; i < levelTimeSeconds.Length; i++) {
				// Thresholds are checked independently, so several levels can fire in the same
				// frame when more than one threshold has passed.
				if(!hasArrivedLevel[i] && timeCountSeconds>=levelTimeSeconds[i]){
					hasArrivedLevel[i] = true;
					EventManager.CallEvent (
						EventID.SkillGaugeChanged, 
						this.buttonID,
						i+1
					);
				}
			}
			yield return null;
		}
	}

}
