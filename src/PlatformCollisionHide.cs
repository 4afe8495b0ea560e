/*
 * A PlatformHide whose OnStart and OnUpdate do nothing, so no show-blink-hide cycle runs.
 */
using UnityEngine;

public class PlatformCollisionHide : PlatformHide
{
    public override void OnStart()
    {
    }

    public override void OnUpdate()
    {

    }
}
