using UnityEngine;
using UnityEngine.UI;

public class PlayerProgressBar : MonoBehaviour
{
    [SerializeField]
    private Image _fill;

    /// <summary>
    /// Fills the bar to the ratio: 1 is full.
    /// </summary>
    public void Construct(float ratio)
    {
        _fill.fillAmount = ratio;
    }
}
