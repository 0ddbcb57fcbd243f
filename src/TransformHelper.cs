/*
 * Extension methods on Transform for clearing children, finding a descendant by name, and setting
 * the local y position or local scale.
 */
using UnityEngine;
using System.Linq;

public static class TransformHelper {

    public static void DestroyChildren(this Transform trans)
    {
        if (trans.childCount <= 0)
            return;

        // The children are copied to a list first, so destroying them does not change the set
        // being walked. DestroyImmediate in particular removes a child at once.
        foreach (var child in trans.Cast<Transform>().ToList())
        {
            // In play mode Destroy takes effect at the end of the frame. Outside play mode
            // DestroyImmediate is used, because Unity does not allow Destroy in edit mode.
            if (Application.isPlaying)
                GameObject.Destroy(child.gameObject);
            else
                GameObject.DestroyImmediate(child.gameObject);
        }
    }

    /// <summary>
    /// Depth-first search of every descendant by name; the first match wins, null if none.
    /// </summary>
    public static Transform FindInChildren(this Transform trans, string name)
    {
        foreach (Transform child in trans)
        {
            if (child.name == name)
                return child;
            Transform found = child.FindInChildren(name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static void SetLocalPositionY(this Transform trans, float y)
    {
        // Only y changes; x and z keep their current local values.
        Vector3 pos = trans.localPosition;
        pos.y = y;
        trans.localPosition = pos;
    }

    public static void SetLocalScale(this Transform trans, float x, float y, float z)
    {
        trans.localScale = new Vector3(x, y, z);
    }
}
