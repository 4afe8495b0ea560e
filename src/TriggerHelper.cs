/*
 * Hashes animator parameter names once, at class initialisation, so callers pass int ids to
 * Animator setters instead of strings. An id matches a parameter only if the name here has exactly
 * the spelling and case used in the controller.
 */
using UnityEngine;

/// <summary>
/// Animator parameter ids.
/// </summary>
public static class TriggerHelper
{
    /// <summary>
    /// A name missing from the controller still hashes without error; the mismatch shows only when
    /// an Animator is given the id.
    /// </summary>
    public static readonly int Appear = Animator.StringToHash("Appear");
    public static readonly int Disappear = Animator.StringToHash("Disappear");
    public static readonly int Blink = Animator.StringToHash("Blink");
    public static readonly int Stand = Animator.StringToHash("Stand");
    public static readonly int Jump = Animator.StringToHash("Jump");
    public static readonly int DoubleJump = Animator.StringToHash("DoubleJump");
    /// <summary>
    /// Each id comes from its full name, so DoubleJumpAttack shares nothing with DoubleJump beyond
    /// the shared prefix in the text.
    /// </summary>
    public static readonly int DoubleJumpAttack = Animator.StringToHash("DoubleJumpAttack");
    public static readonly int WalkAttack = Animator.StringToHash("WalkAttack");
    public static readonly int Stun1 = Animator.StringToHash("Stun1");
    public static readonly int Stun2 = Animator.StringToHash("Stun2");
    public static readonly int AirAttack = Animator.StringToHash("AirAttack");
    public static readonly int Defend = Animator.StringToHash("Defend");
    public static readonly int DefendHit = Animator.StringToHash("DefendHit");
    public static readonly int PreAttack = Animator.StringToHash("PreAttack");
    public static readonly int Attack = Animator.StringToHash("Attack");
    public static readonly int Walk = Animator.StringToHash("Walk");
    public static readonly int Grab = Animator.StringToHash("Grab");
    public static readonly int Throw = Animator.StringToHash("Throw");
    public static readonly int Grabbed = Animator.StringToHash("Grabbed");
    public static readonly int Fall = Animator.StringToHash("Fall");
    public static readonly int FallSlide = Animator.StringToHash("FallSlide");
    public static readonly int Down = Animator.StringToHash("Down");
    public static readonly int Run = Animator.StringToHash("Run");
    public static readonly int RunAttack = Animator.StringToHash("RunAttack");
    public static readonly int Shoot = Animator.StringToHash("Shoot");
    public static readonly int Skill = Animator.StringToHash("Skill");
    // A bool: the player holds a gun.
    public static readonly int HasGun = Animator.StringToHash("HasGun");
}
