using UnityEngine;

namespace Cydavia.Entity.PC
{
	/// <summary>
	/// Field initializers only seed newly created assets. Values already saved in an asset override
	/// them.
	/// </summary>
	public class HeroConfig : ScriptableObject
	{
		[SerializeField] private DoubleGameObject _groundAttackDamageEffect;

		[Header("Ground Attack")]
		[SerializeField, Element("Hit")] private GroundAttackData[] _groundAttackDatas = new GroundAttackData[5];

		[Header("Air Attack")]
		[SerializeField, Tooltip("Top-Down |\\")]
		private MoveData _airAttackMove = new MoveData(40f, 10f, 0.3f);

		[SerializeField, InspectorName("Min Height")] private float _airAttackMinHeight = 0.9f;
		[SerializeField, InspectorName("Min Time")] private float _airAttackMinTime = 0.25f;

		[Header("Air Backward")]
		[SerializeField, Tooltip("Bottom-Up \\|")]
		private MoveData _airBackwardMove = new MoveData(15f, 10f, -0.8f);

		[SerializeField, InspectorName("Time")] private float _airBackwardTime = 0.25f;

		public GroundAttackData[] GroundAttackDatas { get { return _groundAttackDatas; } }
		public DoubleGameObject GroundAttackDamageEffect { get { return _groundAttackDamageEffect; } }
		public MoveData AirAttackMove { get { return _airAttackMove; } }
		public float AirAttackMinHeight { get { return _airAttackMinHeight; } }
		public float AirAttackMinTime { get { return _airAttackMinTime; } }
		public MoveData AirBackwardMove { get { return _airBackwardMove; } }
		public float AirBackwardTime { get { return _airBackwardTime; } }
	}
}
