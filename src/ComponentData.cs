/*
 * Holds one int and one string per GameObject, creating the holder on first request.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class ComponentData : MonoBehaviour
{
    public int iData;
    public string sData;

    public static ComponentData Get(GameObject go)
    {
        var data = go.GetComponent<ComponentData>();
        // Adds a component only when none exists, so repeated calls return the same instance.
        return data != null ? data : go.AddComponent<ComponentData>();
    }
}
