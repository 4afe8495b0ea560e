using System;
using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// One air hit: its bullet, damage, push and sound. A hero's are set in its config.
	/// </summary>
	[Serializable]
	public class AirAttackHit
	{
		[SerializeField] private GameObject _bulletPrefab;
		[SerializeField] private int _damage;
		[SerializeField] private int _force;
		[SerializeField] private AudioClip _sound;

		public AirAttackHit(GameObject bulletPrefab, int damage, int force, AudioClip sound)
		{
			_bulletPrefab = bulletPrefab;
			_damage = damage;
			_force = force;
			_sound = sound;
		}

		public GameObject BulletPrefab { get { return _bulletPrefab; } }
		public int Damage { get { return _damage; } }
		public int Force { get { return _force; } }
		public AudioClip Sound { get { return _sound; } }
	}
}
