using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stage's button on the map: it shows the stage's stars and whether the saved checkpoint is in
/// it, and opens the stage's menu once the stage is unlocked.
/// </summary>
[RequireComponent(typeof(Button))]
public class StageButton : MonoBehaviour
{
    [SerializeField]
    private int _zone;

    [SerializeField]
    private int _stage;

    [SerializeField]
    private GameObject[] _stars = new GameObject[0];

    [SerializeField]
    private GameObject _checkpoint;

    public int Zone => _zone;

    public int Stage => _stage;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        Init();
    }

    public void Init()
    {
        int starCount = StageDataManager.GetStageData(_zone, _stage).StarCount;
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].SetActive(i < starCount);
        }
        _checkpoint.SetActive(StageDataManager.GetCurrentCheckpoint(_zone, _stage) != null);
    }

    private void OnClick()
    {
        if (StageDataManager.GetStageData(_zone, _stage).IsUnlocked)
        {
            StageMenu.Construct(GameManager.MainCanvas.transform, _zone, _stage);
        }
    }
}
