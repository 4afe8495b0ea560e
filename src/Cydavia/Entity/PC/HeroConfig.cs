/*
 * A ScriptableObject asset holding a hero's tuning: ground and air attack settings, movement arcs,
 * stats, sounds and effect prefabs. Most values are exposed as read-only properties.
 * GroundAttackHits and the two array properties at the end build new arrays from
 * _groundAttackDatas each time they are read, matching elements by index.
 */
using UnityEngine;

namespace Cydavia.Entity.PC
{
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

		/// <summary>
		/// Returns the serialized array itself, so a caller that writes into it changes the asset's
		/// data.
		/// </summary>
		public GroundAttackData[] GroundAttackDatas { get { return _groundAttackDatas; } }
		public DoubleGameObject GroundAttackDamageEffect { get { return _groundAttackDamageEffect; } }
		public MoveData AirAttackMove { get { return _airAttackMove; } }
		public float AirAttackMinHeight { get { return _airAttackMinHeight; } }
		public float AirAttackMinTime { get { return _airAttackMinTime; } }
		public MoveData AirBackwardMove { get { return _airBackwardMove; } }
		public float AirBackwardTime { get { return _airBackwardTime; } }

		[Header("Stats")]
		[SerializeField] private int _hp = 5;
		[SerializeField] private int _mana = 5;
		[SerializeField] private GunData _gunData = new GunData(20, true, new GunBullet(20, false));

		[Header("Attacks")]
		[SerializeField, Element("Hit")] private AudioClip[] _groundAttackSounds = new AudioClip[5];
		/// <summary>
		/// Defaults to two air hits, each built with null in the first and fourth arguments.
		/// </summary>
		[SerializeField, Element("Hit")] private AirAttackHit[] _airAttackHits = { new AirAttackHit(null, 30, 1, null), new AirAttackHit(null, 45, 3, null) };
		[SerializeField] private GameObject _airAttackEffect;
		[SerializeField] private GroundAttackData _doubleJumpAttackData = new GroundAttackData();
		[SerializeField] private ThrowData _throwData = new ThrowData();
		[SerializeField] private RunAttackData _runAttackData = new RunAttackData();
		[SerializeField] private DefendData _defendData = new DefendData();
		[SerializeField] private GameObject _skillAttackEffect;

		public int Hp { get { return _hp; } }
		public int Mana { get { return _mana; } }
		public GunData GunData { get { return _gunData; } }
		public AudioClip[] GroundAttackSounds { get { return _groundAttackSounds; } }
		public AirAttackHit[] AirAttackHits { get { return _airAttackHits; } }
		public GameObject AirAttackEffect { get { return _airAttackEffect; } }
		public GroundAttackData DoubleJumpAttackData { get { return _doubleJumpAttackData; } }
		public ThrowData ThrowData { get { return _throwData; } }
		public RunAttackData RunAttackData { get { return _runAttackData; } }
		public DefendData DefendData { get { return _defendData; } }
		public GameObject SkillAttackEffect { get { return _skillAttackEffect; } }

		/// <summary>
		/// A hero's ground hits are fixed: each hit's data with the sound of the same number.
		/// </summary>
		public GroundAttackHit[] GroundAttackHits
		{
			get
			{
				// The result has one entry per ground attack data. Each read allocates a new array
				// and new hit objects.
				var hits = new GroundAttackHit[_groundAttackDatas.Length];
				for (int i = 0; i < hits.Length; i++)
				{
					// A null element here throws NullReferenceException on the next line.
					var d = _groundAttackDatas[i];
					// The sound is taken by the same index, so _groundAttackSounds must be at
					// least as long as _groundAttackDatas or this throws IndexOutOfRangeException.
					// With the defaults of 5 and 5, hit 3 gets data 3 and sound 3.
					hits[i] = new GroundAttackHit(d.BulletTime, d.ReadyTime, d.AttackTime, d.BulletPrefab, d.Damage, d.Force, d.AttackEffectPrefab, _groundAttackSounds[i]);
				}
				return hits;
			}
		}

		/// <summary>
		/// Builds a new array on each read, keeping the data's order, so index i is the ready time
		/// of hit i.
		/// </summary>
		public float[] GroundAttackReadyTimes { get { return System.Array.ConvertAll(_groundAttackDatas, d => d.ReadyTime); } }
		public GameObject[] GroundAttackEffects { get { return System.Array.ConvertAll(_groundAttackDatas, d => d.AttackEffectPrefab); } }
	}
}
