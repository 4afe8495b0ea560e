using System;
using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// Clex's special skill: its damage and the laser the shop preview shows.
	/// </summary>
	[Serializable]
	public class ClexSkillData
	{
		[SerializeField] private int _damage = 100;
		[SerializeField] private GameObject _laserPreview;

		public int Damage { get { return _damage; } }
		public GameObject LaserPreview { get { return _laserPreview; } }
	}
}
