using UnityEngine;

/// <summary>
/// Drives the animators of one player costume (every Animator under it) and of the weapon the
/// player holds. The state is kept here as well, because turning the costume off and on (as
/// MPlayerCostumeController does after swapping clips) resets the animators' parameters;
/// ResetAnimator writes the state back.
/// </summary>
public class MPlayerAnimationController : MonoBehaviour
{
    /// <summary>
    /// Animator of the weapon model, set by Player each time a weapon is instantiated.
    /// </summary>
    public Animator weaponAnimator;

    private Animator[] animators;

    private bool isRunning;
    private bool isInvincible;
    private bool isPoisoned;

    private static readonly string stringRun = "run";
    private static readonly string stringAttack = "attack";
    private static readonly string stringInvincible = "invincible";
    private static readonly string stringPoison = "poison";

    void Awake()
    {
        animators = GetComponentsInChildren<Animator>();
    }

    public void Idle()
    {
        isRunning = false;
        SetBool(stringRun, false);
    }

    public void Run()
    {
        isRunning = true;
        SetBool(stringRun, true);
    }

    /// <summary>
    /// Fires the attack trigger on the costume and on the weapon.
    /// </summary>
    public void Attack()
    {
        foreach (Animator animator in animators)
        {
            animator.SetTrigger(stringAttack);
        }
        if (weaponAnimator != null)
        {
            weaponAnimator.SetTrigger(stringAttack);
        }
    }

    public void SetInvincible()
    {
        isInvincible = true;
        SetBool(stringInvincible, true);
    }

    public void RemoveInvincible()
    {
        isInvincible = false;
        SetBool(stringInvincible, false);
    }

    public void SetPoison()
    {
        isPoisoned = true;
        SetBool(stringPoison, true);
    }

    public void RemovePoison()
    {
        isPoisoned = false;
        SetBool(stringPoison, false);
    }

    /// <summary>
    /// Writes the kept state back into the animators after they were restarted.
    /// </summary>
    public void ResetAnimator()
    {
        SetBool(stringRun, isRunning);
        SetBool(stringInvincible, isInvincible);
        SetBool(stringPoison, isPoisoned);
    }

    private void SetBool(string name, bool value)
    {
        foreach (Animator animator in animators)
        {
            animator.SetBool(name, value);
        }
        if (weaponAnimator != null)
        {
            weaponAnimator.SetBool(name, value);
        }
    }
}
