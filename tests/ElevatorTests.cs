/*
 * Exercises a placed elevator piece through the shared World host. Each test places a prefab and
 * starts its Elevator in one of several ways: setting m_canMove, pressing an ElevatorSwitch,
 * sending a trigger message, or landing a body on the platform. It then runs frames until the
 * platform halts and compares its position with a named child point. AssertStopsAt is the shared
 * wait-and-check step, so each move has to be started before it is called. Tests that change
 * plugin settings restore them in finally, because every test uses the same host.
 */
using Example;
using SimpleElevators;
using SimpleElevators.Functions;
using UnityEngine;
using Xunit;

namespace Tests;

public class ElevatorTests
{
    /// <summary>
    /// Searches the placed hierarchy depth first, so points and switches are found however deep
    /// they sit under the root.
    /// </summary>
    private static Transform Child(GameObject placed, string name) => Utils.FindChild(placed.transform, name, Utils.IterativeSearchType.DepthFirst);

    // The platform stops within 0.01 of a point.
    private static void AssertNear(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0f, 0.01f);

    /// <summary>
    /// Treats a cleared m_canMove as arrival. RunFrames must report that the condition came true,
    /// so a platform that never halts fails the test before any position is compared.
    /// </summary>
    private static void AssertStopsAt(GameObject placed, string point)
    {
        Elevator elevator = placed.GetComponentInChildren<Elevator>();
        Assert.True(World.Host.RunFrames(() => !elevator.m_canMove));
        AssertNear(Child(placed, point).position, elevator.transform.position);
    }

    // The two-point way there and back is the switch test's.
    [Fact]
    public void Moving_TheTwoWayElevatorVisitsItsPointsThereAndBack()
    {
        GameObject placed = World.Host.Place("BSE_TwoWayElevator");
        Elevator elevator = placed.GetComponentInChildren<Elevator>();

        // A freshly placed piece starts exactly at point_a, compared without tolerance before any
        // frame has run.
        Assert.Equal(Child(placed, "point_a").position, elevator.transform.position);
        // The order b, c, b, a shows that the platform turns back at the last point instead of
        // jumping to the first.
        foreach (string point in new[] { "point_b", "point_c", "point_b", "point_a" })
        {
            // Each leg needs a new go signal, since the platform clears m_canMove once it stops.
            elevator.m_canMove = true;
            AssertStopsAt(placed, point);
        }
    }

    [Fact]
    public void Switch_APressLetsThePlatformGo_AHoldDoesNothing()
    {
        GameObject placed = World.Host.Place("BSE_SmallElevator");
        Elevator elevator = placed.GetComponentInChildren<Elevator>();
        ElevatorSwitch switchA = Child(placed, "switch_a").GetComponent<ElevatorSwitch>();

        Assert.Equal("[<color=yellow><b>E</b></color>] Use", switchA.GetHoverText());
        // The true second argument is a hold; it must return false and leave the platform still.
        Assert.False(switchA.Interact(null!, true, false));
        Assert.False(elevator.m_canMove);
        Assert.True(switchA.Interact(null!, false, false));
        AssertStopsAt(placed, "point_b");
        // The platform carries its own ElevatorSwitch, so it can be sent back from on board.
        Assert.True(elevator.GetComponent<ElevatorSwitch>().Interact(null!, false, false));
        AssertStopsAt(placed, "point_a");
    }

    [Fact]
    public void AutomaticTrigger_LetsThePlatformGoAtTheCurrentSpeed_OnlyWhileOn()
    {
        GameObject placed = World.Host.Place("BSE_SmallElevator");
        Elevator elevator = placed.GetComponentInChildren<Elevator>();
        try
        {
            // With triggers off, entering the trigger must not start the platform.
            Plugin._enableTriggers.Value = Toggle.Off;
            elevator.gameObject.SendMessage("OnTriggerEnter", new GameObject("player").AddComponent<Collider>());
            Assert.False(elevator.m_canMove);

            Plugin._enableTriggers.Value = Toggle.On;
            // The speed is changed before the trigger fires, so the next assert shows the trigger
            // copies the current setting into m_speed.
            Plugin._platformSpeed.Value = 5f;
            elevator.gameObject.SendMessage("OnTriggerEnter", new GameObject("player").AddComponent<Collider>());
            Assert.Equal(5f, elevator.m_speed);
            AssertStopsAt(placed, "point_b");
        }
        finally
        {
            // Restores the defaults that other tests expect, including the speed of 2 checked by
            // the wiring test.
            Plugin._enableTriggers.Value = Toggle.On;
            Plugin._platformSpeed.Value = 2f;
        }
    }

    [Fact]
    public void Riding_TheBodyMovesWithThePlatform_UntilItLeaves()
    {
        GameObject placed = World.Host.Place("BSE_SmallElevator");
        Transform platform = placed.GetComponentInChildren<Elevator>().transform;
        Piece piece = placed.GetComponent<Piece>();
        // While a body rides, it must be parented to the platform, have interpolation off, and
        // keep the piece from being removed, as the asserts below require.
        GameObject body = Host.Land(platform);

        Assert.Same(platform, body.transform.parent);
        Assert.Equal(RigidbodyInterpolation.None, body.GetComponent<Rigidbody>().interpolation);
        Assert.False(piece.m_canBeRemoved);
        AssertStopsAt(placed, "point_b");
        Assert.Equal(platform.position, body.transform.position);

        // Leaving must undo all three and leave the body where the platform set it down, at
        // point_b within tolerance.
        platform.gameObject.SendMessage("OnCollisionExit", new Collision(body));
        Assert.Null(body.transform.parent);
        Assert.Equal(RigidbodyInterpolation.Interpolate, body.GetComponent<Rigidbody>().interpolation);
        Assert.True(piece.m_canBeRemoved);
        AssertNear(Child(placed, "point_b").position, body.transform.position);

        // While one of two bodies still stands on it, the piece stays unremovable.
        GameObject other = Host.Land(platform);
        // Only other leaves; the body landed here stays on board.
        Host.Land(platform);
        platform.gameObject.SendMessage("OnCollisionExit", new Collision(other));
        Assert.False(piece.m_canBeRemoved);
    }
}
