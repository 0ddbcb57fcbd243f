using UnityEngine;
using System.Linq;

public static class TransformHelper {

    public static void DestroyChildren(this Transform trans)
    {
        if (trans.childCount <= 0)
            return;

        // Copied to a list first so destroying children does not disturb the enumeration.
        foreach (var child in trans.Cast<Transform>().ToList())
        {
            // Destroy only works in play mode, so the editor uses DestroyImmediate.
            if (Application.isPlaying)
                GameObject.Destroy(child.gameObject);
            else
                GameObject.DestroyImmediate(child.gameObject);
        }
    }
}
