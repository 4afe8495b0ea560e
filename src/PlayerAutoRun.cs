/*
 * A player state that walks the hero to a given x position while control is disabled and the hero
 * cannot be damaged. When the move finishes, it puts control back as it found it and runs the
 * callback. Construct must be called before OnEnter, since OnEnter reads _endX and _callback.
 */
using System;

public class PlayerAutoRun : PlayerAgent
{
	private float _endX;
	private Action _callback;

	public override PlayerState State { get { return PlayerState.AutoRun; } }

	public override bool Damageable { get { return false; } }

	public void Construct(float endX, Action callback)
	{
		this._endX = endX;
		this._callback = callback;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		_owner.AnimationTrigger = TriggerHelper.Walk;
		_owner.Animator.SetBool(TriggerHelper.Standing, false);

		// Saves the control flag before disabling it, so the hero gets back whatever state it had
		// before the walk rather than always being re-enabled.
		var controlEnabled = _owner.IsControlEnabled();
		_owner.SetControlEnabled(false);

		_owner.HMoveTo(_endX, _config.WalkSpeed, () =>
		{
			_owner.SetControlEnabled(controlEnabled);
			_callback.SafeInvoke();
		});
	}
}
