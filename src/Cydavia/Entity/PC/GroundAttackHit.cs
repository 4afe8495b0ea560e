using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// One ground hit as the player performs it now: its timing, bullet, damage, push, effect and sound.
	/// </summary>
	public class GroundAttackHit
	{
		public GroundAttackHit(float bulletTime, float readyTime, float attackTime, GameObject bulletPrefab, int damage, int force, GameObject attackEffect, AudioClip sound)
		{
			BulletTime = bulletTime;
			ReadyTime = readyTime;
			AttackTime = attackTime;
			BulletPrefab = bulletPrefab;
			Damage = damage;
			Force = force;
			AttackEffect = attackEffect;
			Sound = sound;
		}

		public float BulletTime { get; }
		public float ReadyTime { get; }
		public float AttackTime { get; }
		public GameObject BulletPrefab { get; }
		public int Damage { get; }
		public int Force { get; }
		public GameObject AttackEffect { get; }
		public AudioClip Sound { get; }
	}
}
