/*
 * Lets a GameObject destroy itself, either at once or after a delay.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void DelayDestroySelf(float time)
    {
        // Invoke looks DestroySelf up by its name string, so renaming that method stops the
        // delayed call.
        Invoke("DestroySelf", time);
    }

}
