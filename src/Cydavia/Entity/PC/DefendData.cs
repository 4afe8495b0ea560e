using System;
using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// A hero's guard: the shield shown while defending and the spark of a blocked hit.
	/// </summary>
	[Serializable]
	public class DefendData
	{
		[SerializeField] private GameObject _shieldEffect;
		[SerializeField] private GameObject _hitEffect;

		public GameObject ShieldEffect { get { return _shieldEffect; } }
		public GameObject HitEffect { get { return _hitEffect; } }
	}
}
