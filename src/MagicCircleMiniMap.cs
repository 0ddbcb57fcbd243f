/*
 * Swaps this object's sprite to triggerCircle when Triggered is called.
 */
using UnityEngine;

public class MagicCircleMiniMap : MonoBehaviour {


    public Sprite triggerCircle;

    public void Triggered()
    {
        GetComponent<SpriteRenderer>().sprite = triggerCircle;
    }
}
