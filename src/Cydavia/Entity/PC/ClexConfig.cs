/*
 * A HeroConfig that also serializes a ClexSkillData, created at initialisation and exposed
 * read-only.
 */
using UnityEngine;

namespace Cydavia.Entity.PC
{
	public class ClexConfig : HeroConfig
	{
		[SerializeField] private ClexSkillData _skillData = new ClexSkillData();

		public ClexSkillData SkillData { get { return _skillData; } }
	}
}
