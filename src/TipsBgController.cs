/*
 * Closes the TipsWindow whenever the Button on this same GameObject is clicked; Start attaches the
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class TipsBgController : MonoBehaviour {	
	private Button button;

	private void Start () {
		button = GetComponent<Button>();
		button.onClick.AddListener (OnClick);
	}

	private void OnClick(){		
		UIMixedManager.CloseUIWindow<TipsWindow>();		
	}
}
