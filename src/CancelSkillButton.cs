/*
 * Switches the local player's skill-aim indicator between a red set and a blue set of sprites,
 * covering the circle, its base, the line and every drag circle. Highlight applies red and Reset
 * applies blue. Disabling this component always calls Reset, so the indicator goes back to blue
 * whenever the button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start reads the Image without a null check, and RequireComponent guarantees one is present.
/// </summary>
[RequireComponent(typeof(Image))]
public class CancelSkillButton : MonoBehaviour {

    private Image image;
    private Color originalColor;

    public Sprite CircleBlue;
    public Sprite CircleRed;
    public Sprite CircleBaseBlue;
    public Sprite CircleBaseRed;
    public Sprite LineBlue;
    public Sprite LineRed;
    public Sprite DragCircleBlue;
    public Sprite DragCircleRed;
    /// <summary>
    /// Drag-circle images whose sprite is swapped together with the player's indicator; every
    /// element must be assigned.
    /// </summary>
    public Image[] DragCircles;

    void Start() {
        image = GetComponent<Image>();
        originalColor = image.color;
    }

    public void Highlight() {
        // These lines reach MPlayerManager.instance.localPlayer, so they need a local player with
        // skillCircle, skillCircleBase and skillLine objects that carry SpriteRenderers.
        MPlayerManager.instance.localPlayer.skillCircle.GetComponent<SpriteRenderer>().sprite = CircleRed;
        MPlayerManager.instance.localPlayer.skillCircleBase.GetComponent<SpriteRenderer>().sprite = CircleBaseRed;
        MPlayerManager.instance.localPlayer.skillLine.GetComponent<SpriteRenderer>().sprite = LineRed;
        for(int i=0; i<DragCircles.Length; i++) {
            DragCircles[i].sprite = DragCircleRed;
        }
    }

    public void Reset() {
        MPlayerManager.instance.localPlayer.skillCircle.GetComponent<SpriteRenderer>().sprite = CircleBlue;
        MPlayerManager.instance.localPlayer.skillCircleBase.GetComponent<SpriteRenderer>().sprite = CircleBaseBlue;
        MPlayerManager.instance.localPlayer.skillLine.GetComponent<SpriteRenderer>().sprite = LineBlue;
        for (int i =0; i<DragCircles.Length; i++) {
            DragCircles[i].sprite = DragCircleBlue;
        }
    }


    private void OnDisable() {
        Reset();
    }
}
