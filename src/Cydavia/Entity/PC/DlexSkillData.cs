using System;
using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// Dlex's special skill: its damage and the stones it raises.
	/// </summary>
	[Serializable]
	public class DlexSkillData
	{
		[SerializeField] private int _damage = 100;
		[SerializeField] private GameObject _stoneEffect;

		public int Damage { get { return _damage; } }
		public GameObject StoneEffect { get { return _stoneEffect; } }
	}
}
