/*
 * Replaces the minimap sprite with deadMinimapSprite when OnDead is called.
 */
using UnityEngine;

public class PlayerMinimap : MonoBehaviour {
    public Sprite deadMinimapSprite;

    public void OnDead()
    {
        GetComponent<SpriteRenderer>().sprite = deadMinimapSprite;
    }
}
