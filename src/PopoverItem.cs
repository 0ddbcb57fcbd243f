/*
 * Overrides ItemBase's OnClick with an empty body, so clicks do nothing.
 */
using UnityEngine;

public class PopoverItem : ItemBase
{

    protected override void OnClick()
    {
        
    }
}
