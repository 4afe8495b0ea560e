/*
 * Flies copies of an effect prefab, spawned under the main canvas, from a start point to an end
 * point using DOTween. Most methods build one child sequence per effect and join the children into
 * a parent sequence, so they run in parallel. Each child waits for its own offset before moving,
 * which staggers the starts. Every effect object is destroyed when its final move ends. Only the
 * first three methods call Play themselves; the rest return their sequence without it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public static class EffectHelper
{
    /// <summary>
    /// Effect i appears after delayBetweenFX * i and then moves linearly over fxDuration. With 3
    /// effects, a delay of 0.1 and a duration of 0.5, they start at 0, 0.1 and 0.2, and the parent
    /// ends at 0.7. endFXCallback runs once per effect, and onComplete runs once after all of them.
    /// </summary>
    public static Sequence PlayPlusFX(Vector3 startPos, Vector3 endPos, GameObject effectPrefab, int numFX, float fxDuration, float delayBetweenFX, TweenCallback endFXCallback, TweenCallback onComplete)
    {
        Sequence sequence = DOTween.Sequence();
        for (int i = 0; i < numFX; i++)
        {
            Sequence fxSequence = DOTween.Sequence();
            GameObject effect = effectPrefab.Create(GameManager.MainCanvas.transform);
            // The effect stays hidden until its delayed start places it at startPos, so it never
            // shows at its spawn position.
            effect.SetActive(false);
            fxSequence.Append(DOVirtual.DelayedCall(delayBetweenFX * i, () =>
            {
                effect.transform.position = startPos;
                effect.SetActive(true);
            }));
            fxSequence.Append(effect.transform.DOMove(endPos, fxDuration).SetEase(Ease.Linear).OnComplete(() =>
            {
                Object.Destroy(effect);
            }));
            fxSequence.OnComplete(endFXCallback);
            // Join starts each child at the parent's time zero, so the stagger comes only from
            // each child's delay.
            sequence.Join(fxSequence);
        }
        sequence.OnComplete(onComplete);
        sequence.Play();
        return sequence;
    }

	/// <summary>
	/// Works like PlayPlusFX, but reads startTarget.position at the moment each effect appears, so
	/// a moving source is tracked separately for each effect.
	/// </summary>
	public static Sequence PlayPlusFXTransfrom(Transform startTarget, Vector3 endPos, GameObject effectPrefab, int numFX, float fxDuration, float delayBetweenFX, TweenCallback endFXCallback, TweenCallback onComplete)
	{
		Sequence sequence = DOTween.Sequence();
		for (int i = 0; i < numFX; i++)
		{
			Sequence fxSequence = DOTween.Sequence();
			GameObject effect = effectPrefab.Create(GameManager.MainCanvas.transform);
			effect.SetActive(false);
			fxSequence.Append(DOVirtual.DelayedCall(delayBetweenFX * i, () =>
			{
				effect.transform.position = startTarget.position;
				effect.SetActive(true);
			}));
			fxSequence.Append(effect.transform.DOMove(endPos, fxDuration).SetEase(Ease.Linear).OnComplete(() =>
			{
				Object.Destroy(effect);
			}));
			fxSequence.OnComplete(endFXCallback);
			sequence.Join(fxSequence);
		}
		sequence.OnComplete(onComplete);
		sequence.Play();
		return sequence;
	}

	public static Sequence PlayPlusFXSphere(Vector3 startPos, Vector3 endPos, GameObject effectPrefab, float radius, int numFX, float fxDuration, float delay, TweenCallback endFXCallback, TweenCallback onComplete)
	{
		Sequence sequence = DOTween.Sequence();

		// Effects are spread evenly around a circle that is turned by a random offset. With 4
		// effects, each is 90 degrees from the next.
		float degreePerStep = 360f / numFX;
		float randomOffset = Random.Range(0f, 360f);

		for (int i = 0; i < numFX; i++)
		{
			// Each effect gets a random start delay between 0 and delay.
			float randomDelay = Random.Range(0f, delay);

			Sequence fxSequence = DOTween.Sequence();
			GameObject effect = effectPrefab.Create(GameManager.MainCanvas.transform);

			effect.SetActive(false);
			fxSequence.Append(DOVirtual.DelayedCall(randomDelay, () =>
			{
				effect.transform.position = startPos;
				effect.SetActive(true);
			}));

			// First leg: the effect bursts outward to a random distance between 30% and 100% of
			// radius, taking 10% of fxDuration.
			fxSequence.Append(effect.transform.DOMove(startPos + (Vector3) VectorHelper.DegreeToVector2(randomOffset + degreePerStep * i) * Random.Range(radius * 0.3f, radius), fxDuration * 0.1f).SetEase(Ease.Linear));
			// The hold is longer for earlier indices, at delay * 0.2 * (numFX - i). With 5
			// effects, effect 0 holds for 1.0 * delay and effect 4 for 0.2 * delay.
			fxSequence.Append(DOVirtual.DelayedCall(delay * 0.2f * (numFX - i), () =>
			{
			}));
			// The final flight lasts 0.6 * fxDuration minus the random start delay, so an effect
			// that appeared later flies in faster.
			fxSequence.Append(effect.transform.DOMove(endPos, fxDuration * 0.6f - randomDelay).SetEase(Ease.InSine).OnComplete(() =>
			{
				Object.Destroy(effect);
			}));
			
			fxSequence.OnComplete(endFXCallback);
			sequence.Join(fxSequence);
		}
		sequence.OnComplete(onComplete);
		sequence.Play();
		return sequence;
	}

	public static Sequence PlayPlusSpread(Vector3 startPos, Vector3 endPos, GameObject effectPrefab, float radius, int numFX,
		float spreadDuration, float spreadDelay, float plusDelay, float plusDuration, Callback onComplete = null)
	{
		Sequence sequence = DOTween.Sequence();

		float degreePerStep = 360f / numFX;
		float randomOffset = Random.Range(0f, 360f);

		// Departures are spread evenly across plusDuration. With 5 effects and a plusDuration of
		// 1, the gap is 0.25. A single effect gets a gap of 0, which avoids dividing by zero.
		float gapBetweenFx = numFX > 1 ? (plusDuration / (numFX - 1)) : 0;
		List<int> departureSlots = new List<int>();
		for (int i = 0; i < numFX; i++)
		{
			departureSlots.Add(i);
		}
		// The slots 0..numFX-1 go through Shuffle, so the order of departure need not follow the
		// order around the circle.
		departureSlots.Shuffle();

		for (int i = 0; i < numFX; i++)
		{
			Sequence fxSequence = DOTween.Sequence();
			GameObject effect = effectPrefab.Create(GameManager.MainCanvas.transform);
			// Unlike the other methods, each effect here is visible at startPos from the moment it
			// is spawned.
			effect.transform.position = startPos;

			fxSequence.Append(effect.transform.DOMove(startPos + (Vector3)VectorHelper.DegreeToVector2(randomOffset + degreePerStep * i) * Random.Range(radius * 0.2f, radius), spreadDuration).SetEase(Ease.Linear));
			// The wait after spreading is slot * gap + spreadDelay. Slot 2 with a gap of 0.25 and
			// a spreadDelay of 0.3 waits 0.8 seconds.
			fxSequence.AppendInterval(departureSlots[i] * gapBetweenFx + spreadDelay);
			// plusDelay is the duration of the flight to endPos.
			fxSequence.Append(effect.transform.DOMove(endPos, plusDelay).SetEase(Ease.Linear).OnComplete(() =>
			{
				Object.Destroy(effect);
			}));
			sequence.Join(fxSequence);
		}
		sequence.OnComplete(() =>
		{
			onComplete.SafeInvoke();
		});
		return sequence;
	}


    /// <summary>
    /// delay is the length of each flight, and duration is the span over which the starts are
    /// spread. Each effect reads followTarget.position when it appears.
    /// </summary>
    public static Sequence PlayPlusFollow(Transform followTarget, Vector3 endPos, GameObject effectPrefab, int numFX, float delay, float duration)
    {
        Sequence sequence = DOTween.Sequence();

        float gapBetweenFx = numFX > 1 ? (duration / (numFX - 1)) : 0;
        for (int i = 0; i < numFX; i++)
        {
            Transform fxTransform = effectPrefab.Create(GameManager.MainCanvas.transform).transform;
            fxTransform.gameObject.SetActive(false);
            Sequence fxSequence = DOTween.Sequence();
            fxSequence.Append(DOVirtual.DelayedCall(gapBetweenFx * i, () =>
            {
                fxTransform.position = followTarget.position;
                fxTransform.gameObject.SetActive(true);
            }));
            fxSequence.Append(fxTransform.DOMove(endPos, delay).SetEase(Ease.Linear).OnComplete(() =>
            {
                Object.Destroy(fxTransform.gameObject);
            }));
            sequence.Join(fxSequence);
        }

        return sequence;
    }

	/// <summary>
	/// The first effect is active at once; the others wait gapBetweenFx * i. fxSpawnCallback
	/// receives each transform before its tweens are built, so a scale it sets becomes the base for
	/// the end scale.
	/// </summary>
	public static Sequence PlayPlusLinear(Vector3 startPos, Vector3 endPos, GameObject effectPrefab, int numFX, float delay, float duration, float endScaleFactor = 1f, Callback<Transform> fxSpawnCallback =null)
	{
		Sequence sequence = DOTween.Sequence();

		float gapBetweenFx = numFX > 1 ? (duration / (numFX - 1)) : 0;
		for (int i = 0; i < numFX; i++)
		{
			Transform fxTransform = effectPrefab.Create(GameManager.MainCanvas.transform).transform;
			fxTransform.gameObject.SetActive(i == 0);
			fxTransform.position = startPos;


			fxSpawnCallback.SafeInvoke(fxTransform);
			Sequence fxSequence = DOTween.Sequence();
			fxSequence.Append(DOVirtual.DelayedCall(gapBetweenFx * i, () =>
			{
				fxTransform.gameObject.SetActive(true);
			}));
			fxSequence.Append(fxTransform.DOMove(endPos, delay).SetEase(Ease.Linear));
			// Join returns fxSequence, so OnComplete destroys the effect only after both the move
			// and the scale finish. The end scale is uniform: an x scale of 2 with a factor of 0.5
			// scales every axis to 1.
			fxSequence.Join(fxTransform.DOScale(endScaleFactor * fxTransform.localScale.x, delay).SetEase(Ease.Linear)).OnComplete( () => {
				Object.Destroy(fxTransform.gameObject);
			});

			sequence.Join(fxSequence);
		}
		return sequence;
	}


	/// <summary>
	/// Moves one effect along a curve by feeding a tween value from 0 to 1 into
	/// QuadBezier.QuadBezierTo with startPos, endPos and controlPoint. With no delay, the effect is
	/// visible at once.
	/// </summary>
	public static Sequence PlayPlusBezier(Vector3 startPos, Vector3 endPos, Vector3 controlPoint, GameObject effectPrefab, float delay, float duration)
	{
		Transform fxTransform = effectPrefab.Create(GameManager.MainCanvas.transform).transform;
		fxTransform.position = startPos;
		fxTransform.gameObject.SetActive(false);
		Sequence fxSequence = DOTween.Sequence();

		if(delay > 0)
		{
			fxSequence.Append(DOVirtual.DelayedCall(delay, () =>
			{
				fxTransform.gameObject.SetActive(true);
			}));
		}
		else
		{
			fxTransform.gameObject.SetActive(true);
		}

		fxSequence.Append(DOVirtual.Float(0, 1, duration, x =>
		{
			fxTransform.position = QuadBezier.QuadBezierTo(x, startPos, endPos, controlPoint);
		})).SetEase(Ease.Linear).OnComplete(() =>
		{
			Object.Destroy(fxTransform.gameObject);
		});
		return fxSequence;
	}

    /// <summary>
    /// This overload reads endTarget.position on every update, so effects still arrive at a target
    /// that moves during the flight.
    /// </summary>
    public static Sequence PlayPlusLinear(Vector3 startPos, Transform endTarget, GameObject effectPrefab, int numFX, float delay, float duration)
    {
        Sequence sequence = DOTween.Sequence();

        float gapBetweenFx = numFX > 1 ? (duration / (numFX - 1)) : 0;
        for (int i = 0; i < numFX; i++)
        {
            Transform fxTransform = effectPrefab.Create(GameManager.MainCanvas.transform).transform;
            fxTransform.gameObject.SetActive(i == 0);
            fxTransform.position = startPos;

            Sequence fxSequence = DOTween.Sequence();
            fxSequence.Append(DOVirtual.DelayedCall(gapBetweenFx * i, () =>
            {
                fxTransform.gameObject.SetActive(true);
            }));
            fxSequence.Append(DOVirtual.Float(0, 1, delay, x =>
            {
                fxTransform.position = Vector3.Lerp(startPos, endTarget.position, x);
            }).OnComplete(() =>
            {
                Object.Destroy(fxTransform.gameObject);
            }).SetEase(Ease.Linear));

            sequence.Join(fxSequence);
        }
        return sequence;
    }
}
