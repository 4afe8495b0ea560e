using UnityEngine;

namespace Cydavia.Entity.PC
{
	public class GroundAttackParams
	{
		public SoundID SoundID;
		public int AnimationTrigger;
		public float BulletTime;
		public float ReadyTime;
		public float AttackTime;
		public int Damage;
		public int Force;
		public GameObject AttackEffectPrefab;
		public GameObject BulletPrefab;

		/// <summary>
		/// Only the timings, damage and force are printed; the sound, the animation trigger and the
		/// two prefabs are left out.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[BulletTime:{0} ReadyTime:{1} AttackTime:{2} Damage:{3} Force:{4}]",
				BulletTime, ReadyTime, AttackTime, Damage, Force);
		}
	}
}
