/*
 * Base tree-node data with a serialized id, name and depth. Parent and children are links held
 * only at runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TreeElement
{
    [SerializeField]
    int m_ID;
    [SerializeField]
    string m_Name;
    [SerializeField]
    int m_Depth;
    /// <summary>
    /// Marked NonSerialized, so after Unity loads an asset, parent and children stay null until
    /// code assigns them. Depth is the only serialized record of the tree's structure.
    /// </summary>
    [NonSerialized]
    TreeElement m_Parent;
    [NonSerialized]
    List<TreeElement> m_Children;


    public TreeElement()
    {
    }

    public TreeElement(string name, int depth, int id)
    {
        m_Name = name;
        m_ID = id;
        m_Depth = depth;
    }

    public int depth
    {
        get    {
            return m_Depth;
        }
        set    {
            m_Depth = value;
        }
    }

    public TreeElement parent
    {
        get    {
            return m_Parent;
        }
        set    {
            m_Parent = value;
        }
    }

    public List<TreeElement> children
    {
        get    {
            return m_Children;
        }
        set    {
            m_Children = value;
        }
    }

    public bool hasChildren
    {
        get    {
            // A null children list counts as having no children.
            return children != null && children.Count > 0;
        }
    }

    public string name
    {
        get    {
            return m_Name;
        }
        set    {
            m_Name = value;
        }
    }

    public int id
    {
        get    {
            return m_ID;
        }
        set    {
            m_ID = value;
        }
    }
}
