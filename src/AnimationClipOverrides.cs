using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The (original clip, override clip) pairs of an AnimatorOverrideController, as GetOverrides fills
/// them and ApplyOverrides reads them back. The string indexer sets the override clip of the pair
/// whose original clip has that name; a name that is not in the list changes nothing.
/// </summary>
public class AnimationClipOverrides : List<KeyValuePair<AnimationClip, AnimationClip>>
{
    public AnimationClipOverrides(int capacity) : base(capacity)
    {
    }

    public AnimationClip this[string name]
    {
        set
        {
            int index = this.FindIndex(x => x.Key.name.Equals(name));
            if (index != -1)
            {
                this[index] = new KeyValuePair<AnimationClip, AnimationClip>(this[index].Key, value);
            }
        }
    }
}
