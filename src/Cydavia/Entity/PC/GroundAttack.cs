using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// The player's ground combo.
	/// </summary>
	public static class GroundAttack
	{
		/// <summary>
		/// The animator trigger of hit hitNumber of the combo, from 1: "Attack1", "Attack2"...
		/// </summary>
		public static int GetAnimationTrigger(int hitNumber)
		{
			return Animator.StringToHash("Attack" + hitNumber);
		}
	}
}
