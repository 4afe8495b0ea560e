/*
 * While ghosting is on, Update counts a cooldown down and every 0.05 seconds copies the first
 * SpriteRenderer found on this object or its children into a new parentless object. The copy is
 * placed, turned and scaled like the source and drawn one sorting step behind it. DOTween then
 * fades the copy's alpha to zero over 0.3 seconds and destroys it when the fade completes.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// An after-image trail: while on, it leaves copies of its sprite where it passes, each fading out.
/// </summary>
public class GhostingEffect : MonoBehaviour
{
    private static readonly float Interval = 0.05f;
    private static readonly float FadeTime = 0.3f;

    private bool _ghosting;
    private float _nextGhostCD;

    public void StartGhosting()
    {
        _ghosting = true;
        // Zero makes the first ghost appear on the very next Update.
        _nextGhostCD = 0f;
    }

    public void EndGhosting()
    {
        _ghosting = false;
    }

    private void Update()
    {
        if (!_ghosting)
        {
            return;
        }
        _nextGhostCD -= Time.deltaTime;
        if (_nextGhostCD <= 0f)
        {
            _nextGhostCD = Interval;
            LeaveGhost();
        }
    }

    private void LeaveGhost()
    {
        SpriteRenderer source = GetComponentInChildren<SpriteRenderer>();
        GameObject ghost = new GameObject("Ghost");
        ghost.transform.position = source.transform.position;
        ghost.transform.rotation = source.transform.rotation;
        // Uses lossyScale because the ghost has no parent, so its local scale is also its world
        // scale.
        ghost.transform.localScale = source.transform.lossyScale;
        SpriteRenderer renderer = ghost.AddComponent<SpriteRenderer>();
        renderer.sprite = source.sprite;
        renderer.flipX = source.flipX;
        renderer.sortingLayerName = source.sortingLayerName;
        renderer.sortingOrder = source.sortingOrder - 1;
        Color color = source.color;
        // The colour is read once, here, so the fade runs from the source's alpha at that moment
        // and ignores later tints on the source.
        DOTween.To(a => renderer.color = new Color(color.r, color.g, color.b, a), color.a, 0f, FadeTime)
            .OnComplete(() => Destroy(ghost));
    }
}
