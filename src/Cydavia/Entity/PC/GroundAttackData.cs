/*
 * Holds the inspector-edited settings for one ground attack hit: three timings, damage, force, and
 * the effect and bullet prefabs. It exposes them only through read-only properties, so code can
 * read these values but cannot change them.
 */
using System;
using UnityEngine;

namespace Cydavia.Entity.PC
{
	[Serializable]
	public class GroundAttackData
	{
		[SerializeField] private float _bulletTime;
		[SerializeField] private float _readyTime;
		[SerializeField] private float _attackTime;
		[SerializeField] private int _damage;
		[SerializeField] private int _force;
		[SerializeField, InspectorName("Attack Effect")] private GameObject _attackEffectPrefab;
		[SerializeField, InspectorName("Bullet")] private GameObject _bulletPrefab;

		public float BulletTime { get { return _bulletTime; } }
		public float ReadyTime { get { return _readyTime; } }
		public float AttackTime { get { return _attackTime; } }
		public int Damage { get { return _damage; } }
		public int Force { get { return _force; } }
		public GameObject AttackEffectPrefab { get { return _attackEffectPrefab; } }
		public GameObject BulletPrefab { get { return _bulletPrefab; } }
	}
}
