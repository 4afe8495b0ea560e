using UnityEngine;

namespace Cydavia.Entity
{
	/// <summary>
	/// One actor of the shop's skill preview (the player, a wolf, the bird, the monkey): its animator
	/// and a short hit flash on its sprites.
	/// </summary>
	public class PreviewEntity
	{
		private static readonly Color HitColor = Color.red;
		private static readonly float HitColorDuration = 0.2f;

		private SpriteRenderer[] _renderers;
		private Color[] _colors;
		private Quaternion _startRotation;
		// The animation last asked for; SetTrigger does not restart it.
		private int _trigger;
		private float _hitColorTime;

		public Transform Transform { get; private set; }
		public GameObject GameObject { get; private set; }
		public Animator Animator { get; private set; }

		public float AnimSpeed
		{
			get { return Animator.speed; }
			set { Animator.speed = value; }
		}

		public void Construct(Transform transform)
		{
			Transform = transform;
			GameObject = transform.gameObject;
			Animator = transform.GetComponentInChildren<Animator>(true);
			_renderers = transform.GetComponentsInChildren<SpriteRenderer>(true);
			_colors = System.Array.ConvertAll(_renderers, r => r.color);
			_startRotation = transform.localRotation;
			_trigger = 0;
			_hitColorTime = 0f;
		}

		public void SetTrigger(int trigger)
		{
			if (trigger != _trigger)
			{
				ForceSetTrigger(trigger);
			}
		}

		public void ForceSetTrigger(int trigger)
		{
			_trigger = trigger;
			Animator.SetTrigger(trigger);
		}

		public void SetActive(bool active)
		{
			GameObject.SetActive(active);
		}

		public void PlayHitColorEffect()
		{
			_hitColorTime = HitColorDuration;
			SetColors(1f);
		}

		/// <summary>
		/// Fades the hit colour back to the sprites' own colours.
		/// </summary>
		public void Update()
		{
			if (_hitColorTime <= 0f)
			{
				return;
			}
			_hitColorTime = Mathf.Max(0f, _hitColorTime - Time.deltaTime);
			SetColors(_hitColorTime / HitColorDuration);
		}

		/// <summary>
		/// Back to the pose it was bound in: upright, its own colours, the animator's default state.
		/// </summary>
		public void Reset()
		{
			Transform.localRotation = _startRotation;
			_hitColorTime = 0f;
			SetColors(0f);
			Animator.Rebind();
			_trigger = 0;
		}

		private void SetColors(float hit)
		{
			for (int i = 0; i < _renderers.Length; i++)
			{
				_renderers[i].color = Color.Lerp(_colors[i], HitColor, hit);
			}
		}
	}
}
