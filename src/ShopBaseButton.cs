/*
 * Pops a shop button in from 70% scale with an overshoot ease, delayed by where it sits in a grid.
 */
using UnityEngine;
using DG.Tweening;

public class ShopBaseButton : MonoBehaviour
{
    private static readonly float ShowDelayBetweenColumn = 0.08f;
    private static readonly float ShowDelayBetweenRow = 0.05f;
    private static readonly float ShowDuration = 0.6f;
    private static readonly float ShowScaleSize = 0.7f;

    float _showDelay;

    public void PlayShow()
    {
        transform.SetScaleXY(ShowScaleSize);
        transform.DOScale(1, ShowDuration)
            .SetDelay(_showDelay)
            .SetEase(Ease.OutBack);
    }

    public void SetShowDelay(int index)
    {
        // This assumes four columns. For example, index 5 is column 1, row 1, so the delay is 0.08
        // + 0.05 = 0.13 seconds.
        _showDelay = ShowDelayBetweenColumn * (index % 4) + (index / 4) * ShowDelayBetweenRow;
    }
}
