/*
 * Turns keyboard presses and releases into ControlButtonPressed and ControlButtonReleased
 * broadcasts through Messenger, each tagged with a ControlButtonType, so listeners receive them as
 * control-button events. Update polls once per frame. A or Left arrow maps to Left, D or Right
 * arrow to Right, J to Attack, Space to Jump and Return to Skill.
 */
using UnityEngine;

public class KeyInput : MonoBehaviour
{
    private void OnButtonPressed(ControlButtonType type)
    {
        Messenger.Broadcast<ControlButtonType>(EventID.ControlButtonPressed, type);
    }

    private void OnButtonReleased(ControlButtonType type)
    {
        Messenger.Broadcast<ControlButtonType>(EventID.ControlButtonReleased, type);
    }

    private void Update()
    {
        // Each key raises its own down and up events. Holding A and Left arrow together and then
        // releasing one of them sends a Left release while the other key is still held.
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            OnButtonPressed(ControlButtonType.Left);
        }
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            OnButtonReleased(ControlButtonType.Left);
        }

        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            OnButtonPressed(ControlButtonType.Right);
        }
        if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            OnButtonReleased(ControlButtonType.Right);
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            OnButtonPressed(ControlButtonType.Attack);
        }
        if (Input.GetKeyUp(KeyCode.J))
        {
            OnButtonReleased(ControlButtonType.Attack);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            OnButtonPressed(ControlButtonType.Jump);
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            OnButtonReleased(ControlButtonType.Jump);
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            OnButtonPressed(ControlButtonType.Skill);
        }
        if (Input.GetKeyUp(KeyCode.Return))
        {
            OnButtonReleased(ControlButtonType.Skill);
        }
    }

}
