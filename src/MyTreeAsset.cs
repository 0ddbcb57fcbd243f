/*
 * Stores the serialized list of tree elements that MonsterLocalAi reads. On Awake, an asset with
 * no elements is filled by MyTreeElementGenerator.GenerateRandomTree(10).
 */
using System.Collections.Generic;
using UnityEngine;

public class MyTreeAsset : ScriptableObject
{
    [SerializeField]
    List<MyTreeElement> m_TreeElements = new List<MyTreeElement>();
    public List<MyTreeElement> treeElements    {
        get    {
            return m_TreeElements;
        }
        set    {
            m_TreeElements = value;
        }
    }

    void Awake()
    {
        if (m_TreeElements.Count == 0)        {
            m_TreeElements = MyTreeElementGenerator.GenerateRandomTree(10);
        }
    }
}
