/*
 * Asset holding the boomerang's distance, two leg durations, two DOTween eases, damage and force
 * behind getter-only properties; it has no logic of its own.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The gorilla boss's ranged attack: its boomerang's flight and hit.
/// </summary>
public class GorillaConfig : ScriptableObject
{
    [Header("Boomerang")]
    [SerializeField] private float _boomerangDistance = 6f;
    [SerializeField] private float _boomerangDurationIn = 0.8f;
    [SerializeField] private float _boomerangDurationOut = 0.8f;
    /// <summary>
    /// OutQuad slows toward its end; InQuad, set for the other leg, starts slowly and speeds up.
    /// </summary>
    [SerializeField] private Ease _boomerangEaseIn = Ease.OutQuad;
    [SerializeField] private Ease _boomerangEaseOut = Ease.InQuad;
    [SerializeField] private int _rangedDamage = 1;
    [SerializeField] private int _rangedForce = 1;

    public float BoomerangDistance { get { return _boomerangDistance; } }
    public float BoomerangDurationIn { get { return _boomerangDurationIn; } }
    public float BoomerangDurationOut { get { return _boomerangDurationOut; } }
    public Ease BoomerangEaseIn { get { return _boomerangEaseIn; } }
    public Ease BoomerangEaseOut { get { return _boomerangEaseOut; } }
    public int RangedDamage { get { return _rangedDamage; } }
    public int RangedForce { get { return _rangedForce; } }
}
