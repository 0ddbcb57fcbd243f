/*
 * Swaps the animation clips on five costume parts of a player (cap, cloth, left weapon, right
 * weapon and right-weapon effect), each driven by its own Animator. Awake wraps every Animator's
 * controller in its own override controller and captures that controller's clip pairs. Each later
 * change edits the "idle" or "attack" entry in the captured list, applies the list back, and
 * restarts the Animators through Reset. Parts can be picked at random, stepped one at a time,
 * stepped together, or chosen by a shared costume id, and Awake must run before any of these.
 */
using UnityEngine;

public class MPlayerCostumeController : MonoBehaviour
{
    /// <summary>
    /// Candidate clips per part. SetCostumeById reads the same position from all six arrays, so
    /// each array needs an entry for every costume id in use.
    /// </summary>
    public AnimationClip[] capAnimationClips;
    public AnimationClip[] clothAnimationClips;
    public AnimationClip[] leftWeaponAnimationClips;
    public AnimationClip[] rightWeaponAnimationClips;
    /// <summary>
    /// Parallel to rightWeaponAnimationClips, because every path that sets a right-weapon idle clip
    /// takes the attack clip at the same index. RandomCustume and SetCostumeById also use that
    /// index for rightWeaponEffectAnimationClips.
    /// </summary>
    public AnimationClip[] rightWeaponAttackAnimationClips;
    public AnimationClip[] rightWeaponEffectAnimationClips;

    public Animator capAnimator;
    public Animator clothAnimator;
    public Animator leftWeaponAnimator;
    public Animator rightWeaponAnimator;
    public Animator rightWeaponEffectWeaponAnimator;

    /// <summary>
    /// Created in Awake from each Animator's assigned controller, so clip swaps go into these
    /// overrides and the base controller is left untouched.
    /// </summary>
    private AnimatorOverrideController capOverrideController;
    private AnimatorOverrideController clothOverrideController;
    private AnimatorOverrideController leftWeaponOverrideController;
    private AnimatorOverrideController rightWeaponOverrideController;
    private AnimatorOverrideController rightWeaponEffectOverrideController;

    /// <summary>
    /// Working copies of each override controller's clip pairs, filled once in Awake by
    /// GetOverrides. Methods change entries by clip name and then push the whole list back with
    /// ApplyOverrides.
    /// </summary>
    protected AnimationClipOverrides rightWeaponClipOverrides;
    protected AnimationClipOverrides leftWeaponClipOverrides;
    protected AnimationClipOverrides capClipOverrides;
    protected AnimationClipOverrides clothClipOverrides;
    protected AnimationClipOverrides rightWeaponEffectClipOverrides;

    private MPlayerAnimationController animationController;

    void Awake()
    {
        animationController = GetComponent<MPlayerAnimationController>();

        // Each part repeats two steps: build an override from the Animator's current controller,
        // then assign it back so the Animator plays through it. All five Animator fields must be
        // assigned, or setup fails before the later parts are wrapped.
        clothOverrideController = new AnimatorOverrideController(clothAnimator.runtimeAnimatorController);
        clothAnimator.runtimeAnimatorController = clothOverrideController;
        leftWeaponOverrideController = new AnimatorOverrideController(leftWeaponAnimator.runtimeAnimatorController);
        leftWeaponAnimator.runtimeAnimatorController = leftWeaponOverrideController;
        rightWeaponOverrideController = new AnimatorOverrideController(rightWeaponAnimator.runtimeAnimatorController);
        rightWeaponAnimator.runtimeAnimatorController = rightWeaponOverrideController;
        rightWeaponEffectOverrideController = new AnimatorOverrideController(rightWeaponEffectWeaponAnimator.runtimeAnimatorController);
        rightWeaponEffectWeaponAnimator.runtimeAnimatorController = rightWeaponEffectOverrideController;
        capOverrideController = new AnimatorOverrideController(capAnimator.runtimeAnimatorController);
        capAnimator.runtimeAnimatorController = capOverrideController;

        // Each list is filled with the controller's current pairs, and nothing is applied here.
        // Until the first change, each part therefore shows the clips of its base controller.
        rightWeaponClipOverrides = new AnimationClipOverrides(rightWeaponOverrideController.overridesCount);
        rightWeaponOverrideController.GetOverrides(rightWeaponClipOverrides);
        rightWeaponEffectClipOverrides = new AnimationClipOverrides(rightWeaponEffectOverrideController.overridesCount);
        rightWeaponEffectOverrideController.GetOverrides(rightWeaponEffectClipOverrides);
        leftWeaponClipOverrides = new AnimationClipOverrides(rightWeaponOverrideController.overridesCount);
        leftWeaponOverrideController.GetOverrides(leftWeaponClipOverrides);
        capClipOverrides = new AnimationClipOverrides(capOverrideController.overridesCount);
        capOverrideController.GetOverrides(capClipOverrides);
        clothClipOverrides = new AnimationClipOverrides(clothOverrideController.overridesCount);
        clothOverrideController.GetOverrides(clothClipOverrides);
    }

    void Start ()
    {
	}

    public void RandomCustume()
    {
        // With int arguments, Random.Range excludes the upper bound, so every element can be
        // picked. An empty array yields index 0, and the lookup then throws.
        leftWeaponClipOverrides["idle"] = leftWeaponAnimationClips[Random.Range(0, leftWeaponAnimationClips.Length)];
        leftWeaponOverrideController.ApplyOverrides(leftWeaponClipOverrides);

        // One index drives the right-weapon idle clip, the right-weapon attack clip and the effect
        // attack clip, so the three stay matched. For example, index 2 takes element 2 of all
        // three arrays.
        int index = Random.Range(0, rightWeaponAnimationClips.Length);
        rightWeaponClipOverrides["idle"] = rightWeaponAnimationClips[index];
        rightWeaponClipOverrides["attack"] = rightWeaponAttackAnimationClips[index];
        rightWeaponOverrideController.ApplyOverrides(rightWeaponClipOverrides);

        rightWeaponEffectClipOverrides["attack"] = rightWeaponEffectAnimationClips[index];
        rightWeaponEffectOverrideController.ApplyOverrides(rightWeaponEffectClipOverrides);

        index = Random.Range(0, capAnimationClips.Length);
        capClipOverrides["idle"] = capAnimationClips[index];
        capOverrideController.ApplyOverrides(capClipOverrides);

        clothClipOverrides["idle"] = clothAnimationClips[Random.Range(0, clothAnimationClips.Length)];
        clothOverrideController.ApplyOverrides(clothClipOverrides);

        // No step index is updated here, so a later Next or Last call moves from the last stepped
        // position, not from the random pick.
        Reset();
    }

    private void Reset()
    {
        // Turning the GameObject off and on re-enables its Animators, which by default makes them
        // start over with the newly applied clips. ResetAnimator on the MPlayerAnimationController
        // fetched in Awake runs only after reactivation.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        animationController.ResetAnimator();
    }

    /// <summary>
    /// Each step index starts at 0 and clamps at both ends instead of wrapping.
    /// </summary>
    private int capIndex;
    public void NextCap()
    {
        // For example, with 3 clips capIndex goes 0→1→2, and a further NextCap changes nothing and
        // skips Reset. The first NextCap shows element 1.
        if (capIndex < capAnimationClips.Length-1)
        {
            capIndex++;
            capClipOverrides["idle"] = capAnimationClips[capIndex];
            capOverrideController.ApplyOverrides(capClipOverrides);
            Reset();
        }
    }

    public void LastCap()
    {
        if (capIndex > 0)
        {
            capIndex--;
            capClipOverrides["idle"] = capAnimationClips[capIndex];
            capOverrideController.ApplyOverrides(capClipOverrides);
            Reset();
        }
    }

    private int clothIndex;
    public void NextCloth()
    {
        if (clothIndex < clothAnimationClips.Length - 1)
        {
            clothIndex++;
            clothClipOverrides["idle"] = clothAnimationClips[clothIndex];
            clothOverrideController.ApplyOverrides(clothClipOverrides);
            Reset();
        }
    }

    public void LastCloth()
    {
        if (clothIndex > 0)
        {
            clothIndex--;
            clothClipOverrides["idle"] = clothAnimationClips[clothIndex];
            clothOverrideController.ApplyOverrides(clothClipOverrides);
            Reset();
        }
    }

    private int leftWeaponIndex;
    public void NextLeftWeapon()
    {
        if (leftWeaponIndex < leftWeaponAnimationClips.Length - 1)
        {
            leftWeaponIndex++;
            leftWeaponClipOverrides["idle"] = leftWeaponAnimationClips[leftWeaponIndex];
            leftWeaponOverrideController.ApplyOverrides(leftWeaponClipOverrides);
            Reset();
        }
    }

    public void LastLeftWeapon()
    {
        if (leftWeaponIndex > 0)
        {
            leftWeaponIndex--;
            leftWeaponClipOverrides["idle"] = leftWeaponAnimationClips[leftWeaponIndex];
            leftWeaponOverrideController.ApplyOverrides(leftWeaponClipOverrides);
            Reset();
        }
    }

    private int rightWeaponIndex;
    public void NextRightWeapon()
    {
        if (rightWeaponIndex < rightWeaponAnimationClips.Length - 1)
        {
            // rightWeaponEffectIndex is kept separately, so stepping the weapon leaves the effect
            // clip where it was.
            rightWeaponIndex++;
            rightWeaponClipOverrides["idle"] = rightWeaponAnimationClips[rightWeaponIndex];
            rightWeaponClipOverrides["attack"] = rightWeaponAttackAnimationClips[rightWeaponIndex];
            rightWeaponOverrideController.ApplyOverrides(rightWeaponClipOverrides);
            Reset();
        }
    }

    public void LastRightWeapon()
    {
        if (rightWeaponIndex > 0)
        {
            rightWeaponIndex--;
            rightWeaponClipOverrides["idle"] = rightWeaponAnimationClips[rightWeaponIndex];
            rightWeaponClipOverrides["attack"] = rightWeaponAttackAnimationClips[rightWeaponIndex];
            rightWeaponOverrideController.ApplyOverrides(rightWeaponClipOverrides);
            Reset();
        }
    }

    private int rightWeaponEffectIndex;
    public void NextRightWeaponEffect()
    {
        if (rightWeaponEffectIndex < rightWeaponEffectAnimationClips.Length - 1)
        {
            rightWeaponEffectIndex++;
            rightWeaponEffectClipOverrides["attack"] = rightWeaponEffectAnimationClips[rightWeaponEffectIndex];
            rightWeaponEffectOverrideController.ApplyOverrides(rightWeaponEffectClipOverrides);
            Reset();
        }
    }

    public void LastRightWeaponEffect()
    {
        if (rightWeaponEffectIndex > 0)
        {
            rightWeaponEffectIndex--;
            rightWeaponEffectClipOverrides["attack"] = rightWeaponEffectAnimationClips[rightWeaponEffectIndex];
            rightWeaponEffectOverrideController.ApplyOverrides(rightWeaponEffectClipOverrides);
            Reset();
        }
    }

    /// <summary>
    /// Each Next that moves runs its own Reset, so one NextSet can restart the object up to five
    /// times. Parts already at their last clip stay put while the others advance.
    /// </summary>
    public void NextSet()
    {
        NextCap();
        NextCloth();
        NextLeftWeapon();
        NextRightWeapon();
        NextRightWeaponEffect();
    }

    public void LastSet()
    {
        LastCap();
        LastCloth();
        LastLeftWeapon();
        LastRightWeapon();
        LastRightWeaponEffect();
    }

    public void SetCostumeById(int id)
    {
        Debug.Log("setCostumeById:"+id);
        // Ids are 1-based: id 1 selects element 0 of every array. An id below 1 or past any
        // array's length throws at that part, after the earlier parts were already applied and
        // without the final Reset. The step indices are not changed here.
        int index =id-1;

        capClipOverrides["idle"] = capAnimationClips[index];
        capOverrideController.ApplyOverrides(capClipOverrides);

        clothClipOverrides["idle"] = clothAnimationClips[index];
        clothOverrideController.ApplyOverrides(clothClipOverrides);

        leftWeaponClipOverrides["idle"] = leftWeaponAnimationClips[index];
        leftWeaponOverrideController.ApplyOverrides(leftWeaponClipOverrides);

        rightWeaponClipOverrides["idle"] = rightWeaponAnimationClips[index];
        rightWeaponClipOverrides["attack"] = rightWeaponAttackAnimationClips[index];
        rightWeaponOverrideController.ApplyOverrides(rightWeaponClipOverrides);

        rightWeaponEffectClipOverrides["attack"] = rightWeaponEffectAnimationClips[index];
        rightWeaponEffectOverrideController.ApplyOverrides(rightWeaponEffectClipOverrides);

        Reset ();
    }
}
