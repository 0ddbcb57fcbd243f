/*
 * Greys out the attached Image and stops it taking raycasts when the skill UI is disabled, then
 * restores it after the delay carried by the event. The SkillUiEnable event restores it at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonAttack : MButton {

    void Start() {
        RegisterEvent(EventID.SkillUiDisable, OnSkillUiDisable);
        RegisterEvent(EventID.SkillUiEnable, OnSkillEnable);
    }

    /// <summary>
    /// args[0] must be a boxed float holding the delay in seconds. The this/gameObject checks skip
    /// handling when the Unity object has already been destroyed.
    /// </summary>
    void OnSkillUiDisable(params object[] args) {
        float time = (float)args[0];
        if (this != null && gameObject != null) {
            var image = GetComponent<Image>();
            image.color = Color.gray;
            image.raycastTarget = false;
            StartCoroutine(SkillUiEnable(time));
        }
    }

    IEnumerator SkillUiEnable(float time) {
        yield return new WaitForSeconds(time);
        var image = GetComponent<Image>();
        image.color = Color.white;
        image.raycastTarget = true;
    }

    /// <summary>
    /// Restores the colour and raycasts at once. It does not stop a delayed restore that is already
    /// pending, which later writes the same values again.
    /// </summary>
    void OnSkillEnable(params object[] args) {
        var image = GetComponent<Image>();
        if(image == null) {
            return;
        }
        image.color = Color.white;
        image.raycastTarget = true;
    }
}
