using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a tree of MyTreeElement in the flat depth-first layout TreeElement uses: a root at
/// depth -1, then each element at most one level deeper than the one before it.
/// </summary>
public static class MyTreeElementGenerator
{
    public static List<MyTreeElement> GenerateRandomTree(int numTotalElements)
    {
        int id = 0;
        var treeElements = new List<MyTreeElement>(numTotalElements + 1);
        treeElements.Add(new MyTreeElement("Root", -1, id));
        int depth = 0;
        for (int i = 0; i < numTotalElements; i++)
        {
            // The first element sits right under the root; later ones go one level deeper, stay,
            // or climb back towards the top.
            if (i > 0)
            {
                depth = Random.Range(0, depth + 2);
            }
            id++;
            treeElements.Add(new MyTreeElement("Element " + id, depth, id));
        }
        return treeElements;
    }
}
