/*
 * Lets the mouse drag trigger 2D colliders around the world plane. A press picks the first trigger
 * collider whose bounds contain the cursor, or clears the target if none do. While the button is
 * held, the target moves by the cursor's change since the last frame, and _prePos keeps the last
 * cursor position for that difference.
 */
using UnityEngine;

public class Grabber : MonoBehaviour
{
    private Transform _target;
    private Vector3 _prePos;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnTouchPressed(ScreenToWorldPoint(Input.mousePosition));
        }
        else if (_target != null)
        {
            if (Input.GetMouseButton(0))
            {
                OnTouchMoved(ScreenToWorldPoint(Input.mousePosition));
            }
            else if (Input.GetMouseButtonUp(0))
            {
                OnTouchReleased(ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    private void OnTouchPressed(Vector3 position)
    {
        // Every press scans all Collider2D objects in the scene, and the first match in the
        // returned order wins. Non-trigger colliders are skipped.
        Collider2D[] colliders = FindObjectsOfType<Collider2D>();
        foreach (var collider in colliders)
        {
            if (collider.isTrigger == false)
                continue;
            
            if (collider.bounds.Contains(position))
            {
                _target = collider.transform;
                _prePos = position;
                return;
            }
        }
        _target = null;
        return;
    }

    private void OnTouchMoved(Vector3 position)
    {
        Vector3 distance = position - _prePos;
        _prePos = position;
        _target.position += distance;
    }

    private void OnTouchReleased(Vector3 position)
    {
    }

    private Vector3 ScreenToWorldPoint(Vector3 screenPosition)
    {
        Vector3 worldPosition =  Camera.main.ScreenToWorldPoint(screenPosition);
        // z is forced to 0 so that the cursor point, and with it the drag delta, lies in the 2D
        // plane.
        worldPosition.z = 0;
        return worldPosition;
    }
}
