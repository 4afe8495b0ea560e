/*
 * Tests for pickups, keyboard input, mouse dragging and side blocking. The coin and mana tests
 * check how a collected item hides, reports itself and leaves the scene; the key test checks that
 * each bound key sends one press and one release through Messenger. The Mouse helper turns world
 * points into screen pixels for a fixed camera, so the grabber test can press, drag and release
 * over chosen colliders.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PickupInputTests : GameTest
{
    [Fact]
    public void CoinHidesAtOnceAndLeavesTheMapAfterItsAnimation()
    {
        // The coin needs a collider, because collecting it is expected to switch the collider off;
        // its Animator sits on a child.
        GameObject go = Inactive("Coin", typeof(BoxCollider2D));
        Animator animator = Child(go, "Sprite", typeof(Animator)).GetComponent<Animator>();
        Coin coin = go.AddComponent<Coin>();
        go.SetActive(true);
        Host.Frame(0.1f);

        // Collecting takes effect at once: the collider is off and Disappear is the only trigger
        // fired.
        coin.OnCollected();
        Assert.False(go.GetComponent<Collider2D>().enabled);
        Assert.Equal(new[] { TriggerHelper.Disappear }, animator.TriggerLog);

        // The object is expected to survive 0.55 s and to be destroyed by 0.6 s.
        Host.Run(0.55f);
        Assert.True(go != null);
        Host.Run(0.05f);
        Assert.True(go == null);
    }

    [Fact]
    public void ManaReportsItselfAndIsGoneAtTheEndOfTheFrame()
    {
        GameObject go = Inactive("Mana");
        Mana mana = go.AddComponent<Mana>();
        Set(mana, "_value", 3);
        go.SetActive(true);
        ICollectable item = mana;

        Assert.Equal(ItemType.Mana, item.GetItemType());
        Assert.Equal(3, item.GetValue());
        // Collect returns true, but the object is only gone after the next frame, as Unity's
        // Destroy is deferred to the end of the frame.
        Assert.True(item.Collect());
        Assert.True(go != null);
        Host.Frame(0.1f);
        Assert.True(go == null);
    }

    [Theory]
    [InlineData(KeyCode.A, ControlButtonType.Left)]
    [InlineData(KeyCode.LeftArrow, ControlButtonType.Left)]
    [InlineData(KeyCode.D, ControlButtonType.Right)]
    [InlineData(KeyCode.RightArrow, ControlButtonType.Right)]
    [InlineData(KeyCode.J, ControlButtonType.Attack)]
    [InlineData(KeyCode.Space, ControlButtonType.Jump)]
    [InlineData(KeyCode.Return, ControlButtonType.Skill)]
    public void KeyInputSendsOnePressAndOneRelease(KeyCode key, ControlButtonType button)
    {
        new GameObject("Keys", typeof(KeyInput));
        List<string> sent = new List<string>();
        Messenger.AddListener<ControlButtonType>(EventID.ControlButtonPressed, type => sent.Add("pressed " + type));
        Messenger.AddListener<ControlButtonType>(EventID.ControlButtonReleased, type => sent.Add("released " + type));

        // The key is held for half a second of frames; a held key still counts as one press, not
        // one per frame.
        Host.SetKey(key, true);
        Host.Run(0.5f);
        Host.SetKey(key, false);
        Host.Run(0.5f);

        Assert.Equal(new[] { "pressed " + button, "released " + button }, sent);
    }

    private static Transform Box(float x, bool trigger)
    {
        GameObject go = new GameObject("Box", typeof(BoxCollider2D));
        go.GetComponent<BoxCollider2D>().isTrigger = trigger;
        go.transform.position = new Vector3(x, 0f, 0f);
        return go.transform;
    }

    // The camera sits at (0, 0, -10) with orthographic size 5 on a 1080 x 1920 screen: 192 pixels a unit.
    private static void Mouse(float worldX, float worldY, bool held)
    {
        // 1920 px over an orthographic height of 2 × 5 units gives 192 px a unit, centred at (540,
        // 960); z 10 is the distance from the camera to the z = 0 plane. For example, world x 3.2
        // maps to 540 + 614.4 = 1154.4.
        Host.SetMousePosition(new Vector3(540f + worldX * 192f, 960f + worldY * 192f, 10f));
        Host.SetMouseButton(0, held);
        Host.Frame(0.1f);
    }

    [Fact]
    public void GrabberDragsOnlyTheTriggerColliderUnderThePress()
    {
        // Tagged MainCamera so that Camera.main finds it.
        GameObject camera = new GameObject("Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("Grabber", typeof(Grabber));
        Transform solid = Box(0f, false);
        Transform trigger = Box(3f, true);

        // The press lands 0.2 to the right of the trigger box's centre at x 3; dragging by (1, −1)
        // keeps that offset, so the box ends at (4, −1).
        Mouse(3.2f, 0.1f, true);
        Mouse(4.2f, -0.9f, true);
        Mouse(4.2f, -0.9f, false);
        Assert.True(trigger.position == new Vector3(4f, -1f, 0f));

        // A press on the solid box at the origin must move nothing, and the trigger box is not
        // under the press either.
        Mouse(0f, 0f, true);
        Mouse(1f, 1f, true);
        Mouse(6f, 6f, true);
        Assert.Equal(Vector3.zero, solid.position);
        Assert.True(trigger.position == new Vector3(4f, -1f, 0f));
    }

    [Theory]
    [InlineData(HDirection.Left, true, false)]
    [InlineData(HDirection.Right, false, true)]
    [InlineData(HDirection.None, false, false)]
    public void PlayerBlockerBlocksOnlyTheSideItNames(HDirection direction, bool left, bool right)
    {
        PlayerBlocker blocker = new GameObject("Blocker").AddComponent<PlayerBlocker>();
        blocker.Direction = direction;
        ICollidable collidable = blocker;

        // Order is left, top, right, bottom; top and bottom are expected to be false for every
        // direction.
        Assert.Equal(new[] { left, false, right, false }, new[]
        {
            collidable.IsCollidableLeft(), collidable.IsCollidableTop(), collidable.IsCollidableRight(), collidable.IsCollidableBottom()
        });
    }
}
