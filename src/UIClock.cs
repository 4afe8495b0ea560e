using UnityEngine;

/// <summary>
/// Ticks once for every second of play that passes.
/// </summary>
public class UIClock : MonoBehaviour
{
    private float _time;

    public event Callback OnTick;

    private void Update()
    {
        _time += Time.deltaTime;
        while (_time >= 1f)
        {
            _time -= 1f;
            OnTick.SafeInvoke();
        }
    }
}
