/*
 * Tests level pieces built in code inside a loaded Level1 rather than taken from the scene. Place
 * makes a named object with a box collider of the given size, solid unless trigger is set. Point
 * makes an empty marker whose transform serves as a path point or line anchor. Each test adds the
 * component under test, runs Host for a set number of steps or seconds, and checks positions,
 * scales, colliders or renderers, often tracking a maximum or minimum over the steps.
 */
using System;
using UnityEngine;
using Xunit;

// Platforms, hazards, signs and the camera placed into a loaded level, as a designer would.
public class PlatformTests
{
    static void StartLevel()
    {
        Game.Start("Level1", ("CurrentLevel", 1));
        Host.Run(0.5f);
    }

    static GameObject Place(string name, float x, float y, float width = 1, float height = 1, bool trigger = false)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        (box.size, box.isTrigger) = (new Vector2(width, height), trigger);
        return go;
    }

    /// <summary>
    /// The nested initializer sets the position of the transform the new object already has; it
    /// does not assign a different transform.
    /// </summary>
    static Transform Point(float x, float y) => new GameObject("Point") { transform = { position = new Vector3(x, y, 0) } }.transform;

    [Fact]
    public void SpringSqueezesAndThrowsThePlayerUp()
    {
        StartLevel();
        // The spring is 0.5 tall and centred at y 0.25, so it spans y 0 to 0.5, and the player
        // drops onto it from y 2.
        GameObject spring = Place("Spring", 3, 0.25f, 1, 0.5f);
        spring.AddComponent<SpringController>();
        Player.Put(3, 2);
        float top = 0;
        // Sixty steps track the highest y reached. The throw must carry the player above 4, and a
        // second later the spring is back to scale 1.
        for (int i = 0; i < 60; i++)
        {
            Host.Step();
            top = Math.Max(top, Player.Position.y);
        }
        Assert.True(top > 4);
        Host.Run(1);
        Assert.Equal(1, spring.transform.localScale.y);
    }

    [Fact]
    public void RopeIsSolidUnderThePlayerOrAnItemOnly()
    {
        StartLevel();
        GameObject zone = Place("RopeZone", 3, 1.5f, 2, 1, true);
        GameObject rope = Place("Rope", 3, 1, 2, 0.2f, true);
        zone.AddComponent<RopeController>().rope = rope;
        // The rope turns solid while the player is in the zone above it, and back to a trigger
        // once the player leaves.
        Player.Put(3, 1.6f);
        Host.Step();
        Assert.False(rope.GetComponent<BoxCollider2D>().isTrigger);
        Player.Put(8, 0.5f);
        Host.Step();
        Assert.True(rope.GetComponent<BoxCollider2D>().isTrigger);

        GameObject item = Place("Crate", 3, 1.5f, 0.5f, 0.5f, true);
        item.tag = "Item";
        // An item tagged Item with no gravity stays in the zone, so the rope stays solid even
        // after the player leaves.
        item.AddComponent<Rigidbody2D>().gravityScale = 0;
        Host.Step();
        Player.Put(3, 1.6f);
        Host.Step();
        Player.Put(8, 0.5f);
        Host.Step();
        Assert.False(rope.GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void ChainsAndJointsTravelTheirPointsAndBack()
    {
        StartLevel();
        var chain = new GameObject("Chain").AddComponent<RopeChainController>();
        // The chain moves between x 2 and 4, and the joint between 12 and 14 although it starts at
        // 10. Two hundred steps reach the far points, and 75 more bring both back to the near
        // ones.
        chain.listPoint = new[] { Point(2, 5), Point(4, 5) };
        var joint = new GameObject("Joint").AddComponent<SpringJointController>();
        joint.transform.position = new Vector3(10, 5, 0);
        (joint.listPoint, joint.posLine) = (new[] { Point(12, 5), Point(14, 5) }, Point(10, 9).gameObject);
        var still = new GameObject("Still").AddComponent<SpringJointController>();
        (still.isNormal, still.posLine) = (true, Point(20, 9).gameObject);
        float chainFar = 0, jointFar = 0;
        for (int i = 0; i < 200; i++)
        {
            Host.Step();
            (chainFar, jointFar) = (Math.Max(chainFar, chain.transform.position.x), Math.Max(jointFar, joint.transform.position.x));
        }
        Assert.Equal((4f, 14f), (chainFar, jointFar));
        LineRenderer line = joint.transform.GetChild(0).GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(10, 9, 0), line.GetPosition(0));
        for (int i = 0; i < 75; i++)
        {
            Host.Step();
            (chainFar, jointFar) = (Math.Min(chainFar, chain.transform.position.x), Math.Min(jointFar, joint.transform.position.x));
        }
        Assert.Equal((2f, 12f), (chainFar, jointFar));
        // The joint with isNormal set and no list of points is expected to stay at the origin.
        Assert.Equal(Vector3.zero, still.transform.position);
    }

    [Fact]
    public void BridgesSinkSwingAndCarryThePlayer()
    {
        StartLevel();
        GameObject sinking = Place("Sinking", 3, 1, 2, 1, true);
        sinking.AddComponent<BrigdeController>();
        Player.Put(3, 1.2f);
        Host.Run(0.5f);
        // Half a second of standing on the sinking bridge lowers it from y 1 to below 0.2.
        Assert.True(sinking.transform.position.y < 0.2f);

        var swing = new GameObject("Swing").AddComponent<BridgeControl>();
        (swing.startPos, swing.endPos) = (Point(10, 3), Point(14, 3));
        Host.Run(1);
        // The swing bridge leaves its start point toward the end point while dipping below y 2.5.
        // Over 500 later steps it stays within x 10 to 14, and its lowest point is about 1.3.
        Assert.True(swing.transform.position.y < 2.5f && swing.transform.position.x > 10.5f);
        Host.Run(10);
        float lowest = 3;
        for (int i = 0; i < 500; i++)
        {
            Host.Step();
            lowest = Math.Min(lowest, swing.transform.position.y);
            Assert.InRange(swing.transform.position.x, 10, 14);
        }
        Assert.Equal(1.3f, lowest, 1);

        // A trigger tagged Bridge makes the player its child while touched, so the player rides
        // along, and releases the player once they leave it.
        GameObject ride = Place("Ride", 20, 0.5f, 2, 1, true);
        ride.tag = "Bridge";
        Player.Put(20, 0.8f);
        Host.Step();
        Assert.Equal(ride.transform, Player.Control.transform.parent);
        Player.Put(26, 0.5f);
        Host.Step();
        Assert.Null(Player.Control.transform.parent);
    }

    [Fact]
    public void RedBridgeFadesAndIsSolidOnlyWhileVisible()
    {
        StartLevel();
        GameObject red = Place("RedBridge", 3, 3);
        red.AddComponent<SpriteRenderer>();
        // With timeDelay 1 the red bridge is still fully opaque at 0.9 s. At 1.5 s it is fading
        // but solid while alpha is above 0.3. At 2 s it is a trigger with alpha at or below 0.3,
        // and by 3.5 s it is solid again.
        red.AddComponent<RedBridgeController>().timeDelay = 1;
        Host.Run(0.9f);
        Assert.Equal(1, red.GetComponent<SpriteRenderer>().color.a);
        Host.Run(0.6f);
        Assert.True(red.GetComponent<SpriteRenderer>().color.a > 0.3f && !red.GetComponent<BoxCollider2D>().isTrigger);
        Host.Run(0.5f);
        Assert.True(red.GetComponent<SpriteRenderer>().color.a <= 0.3f && red.GetComponent<BoxCollider2D>().isTrigger);
        Host.Run(1.5f);
        Assert.False(red.GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void MoversTurnersAndPulsersDoAsWritten()
    {
        StartLevel();
        var up = new GameObject("Lift").AddComponent<Translate>();
        (up.minY, up.maxY) = (1, 3);
        var side = new GameObject("Slider").AddComponent<TranslateControl>();
        (side.minX, side.maxX) = (5, 7);
        var spin = new GameObject("Spinner").AddComponent<RotateControl>();
        spin.isNormal = true;
        var sway = new GameObject("Sway").AddComponent<RotateControl>();
        var pulse = new GameObject("Pulse").AddComponent<ScaleControl>();
        (pulse.scaleMin, pulse.scaleMax) = (1, 1.2f);
        var runner = new GameObject("Runner").AddComponent<RunnerLevel>();
        runner.speed = 0.1f;
        Host.Run(1);
        Assert.Equal(1.66f, up.transform.position.y, 1);
        Assert.Equal(7, side.transform.position.x, 1);
        Assert.NotEqual(0, spin.transform.rotation.z);
        float swayAngle = sway.transform.eulerAngles.z;
        // eulerAngles.z runs from 0 to 360, so angles above 180 are turned negative before the ±10
        // degree check.
        Assert.InRange(swayAngle > 180 ? swayAngle - 360 : swayAngle, -10, 10);
        Assert.NotEqual(0, swayAngle);
        Assert.InRange(pulse.transform.localScale.x, 1.1f, 1.2f);
        Assert.Equal(5, runner.transform.position.x, 1);
        Host.Run(3);
        Assert.True(up.transform.position.y < 3);
        Assert.InRange(side.transform.position.x, 5, 7);
        Assert.InRange(pulse.transform.localScale.x, 1, 1.21f);
    }

    [Fact]
    public void LineRendererDrawsAndHelpShowsWhileThePlayerIsInside()
    {
        StartLevel();
        var line = new GameObject("Hook").AddComponent<LineRendererControl>();
        line.transform.position = new Vector3(3, 2, 0);
        line.posLine = Point(3, 6).gameObject;
        GameObject sign = Place("Sign", 5, 1, 1, 2, true);
        HelpController help = sign.AddComponent<HelpController>();
        help.help = new GameObject("Help");
        help.help.SetActive(false);
        Host.Step();
        LineRenderer drawn = line.transform.GetChild(0).GetComponent<LineRenderer>();
        // The line runs from the posLine point (3, 6) down to 0.2 above the hook at (3, 2).
        Assert.Equal((new Vector3(3, 6, 0), new Vector3(3, 2.2f, 0)), (drawn.GetPosition(0), drawn.GetPosition(1)));
        Player.Put(5, 0.5f);
        Host.Step();
        // GameObject.Find only finds active objects, so Shown tells whether the player standing in
        // the sign's trigger has turned the help on.
        Assert.True(Game.Shown("Help"));
        Player.Put(9, 0.5f);
        Host.Step();
        Assert.False(Game.Shown("Help"));
    }

    [Fact]
    public void CameraFollowsZoomsAndShakes()
    {
        StartLevel();
        Transform camera = Camera.main.transform;
        Player.Put(10, 0.5f);
        Host.Run(2);
        // While following the player at x 10, the camera centres on x 10, sits at y 1.4 and zooms
        // in below size 5.
        Assert.Equal(10, camera.position.x, 1);
        Assert.Equal(1.4f, camera.position.y, 1);
        Assert.True(Camera.main.orthographicSize < 5);
        Player.Put(-5, 0.5f);
        Host.Run(1);
        // With the player at x -5 the camera stops at -1.07. After ten more seconds the size is at
        // 4.2, and 2.2 s of walking right brings it back to 5.
        Assert.Equal(-1.07f, camera.position.x, 2);
        Host.Run(10);
        Assert.Equal(4.2f, Camera.main.orthographicSize, 1);
        Player.Put(0, 0.5f);
        Player.Hold("RightArrow", 2.2f);
        Assert.Equal(5, Camera.main.orthographicSize, 1);
        Host.Run(1);

        // A shake moves the camera at once, and 2.1 s later it is back within 0.05 of where it
        // rested.
        Vector3 rest = camera.position;
        Game.Get<CameraFollow>().Shake();
        Host.Step();
        Assert.NotEqual(rest, camera.position);
        Host.Run(2.1f);
        Assert.True((rest - camera.position).magnitude < 0.05f);

        var shaker = new GameObject("Shaker").AddComponent<CameraShake>();
        shaker.transform.position = new Vector3(1, 2, -10);
        // The shaker is left one step before Shake is called. After the shake it ends within 0.1
        // of (1, 2, -10) and no longer moves over the following second.
        Host.Step();
        shaker.Shake();
        Host.Step();
        Assert.NotEqual(new Vector3(1, 2, -10), shaker.transform.position);
        Host.Run(2.1f);
        Vector3 after = shaker.transform.position;
        Assert.True((after - new Vector3(1, 2, -10)).magnitude < 0.1f);
        Host.Run(1);
        Assert.Equal(after, shaker.transform.position);
    }
}
