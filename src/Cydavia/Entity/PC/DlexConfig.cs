/*
 * A HeroConfig that also serializes a DlexSkillData, created at initialisation and exposed
 * read-only.
 */
using UnityEngine;

namespace Cydavia.Entity.PC
{
	public class DlexConfig : HeroConfig
	{
		[SerializeField] private DlexSkillData _skillData = new DlexSkillData();

		public DlexSkillData SkillData { get { return _skillData; } }
	}
}
