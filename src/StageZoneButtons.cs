using UnityEngine;

/// <summary>
/// The stage buttons of every zone on the map.
/// </summary>
public class StageZoneButtons : MonoBehaviour
{
    [SerializeField]
    private StageButton[] _stageButtons = new StageButton[0];

    public void ReInitStageButton(int zone, int stage)
    {
        foreach (StageButton button in _stageButtons)
        {
            if (button.Zone == zone && button.Stage == stage)
            {
                button.Init();
            }
        }
    }
}
