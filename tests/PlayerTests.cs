/*
 * Tests player movement, jumping, firing and bullet pooling by starting Level1 with a bullet
 * count, advancing simulated time with Host.Run, sending key or button input, and checking
 * position, velocity, the Bullets text and the active objects tagged Bullet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Starts Level1 as level 1 with the given bullet count, then runs one second before any input.
    /// </summary>
    static void StartLevel(int bullets = 3)
    {
        Game.Start("Level1", ("CurrentLevel", 1), ("Bullet", bullets));
        Host.Run(1);
    }

    static GameObject[] FlyingBullets => Host.ActiveObjects.Where(o => o.CompareTag("Bullet")).ToArray();

    [Fact]
    public void ArrowsMoveFaceAndJumpTwiceAndSpaceFires()
    {
        StartLevel();
        Assert.Equal(0.5f, Player.Position.y, 1);
        Player.Hold("RightArrow", 1);
        Assert.InRange(Player.Position.x, 4.7f, 5.3f);
        Player.Hold("LeftArrow", 0.5f);
        Assert.InRange(Player.Position.x, 2.2f, 3f);
        // A rotation y of 1 is a half turn about the vertical axis, so the player now faces left
        // after the left press.
        Assert.Equal(1, Player.Control.transform.rotation.y);

        Player.Press("UpArrow");
        Host.Run(0.2f);
        Assert.True(Player.Position.y > 2);
        Player.Press("UpArrow");
        Assert.InRange(Player.VelocityY, 11, 12);
        Host.Run(0.1f);
        // A third press in midair must add no lift, so upward velocity drops below 10.
        Player.Press("UpArrow");
        Assert.True(Player.VelocityY < 10);
        Host.Run(2);
        Assert.Equal(0.5f, Player.Position.y, 1);

        float x = Player.Position.x;
        Player.Press("Space");
        Assert.Equal("2", Game.Text("Bullets"));
        GameObject bullet = Assert.Single(FlyingBullets);
        Host.Run(0.2f);
        // The bullet moves left, the way the player faces, by more than one unit in 0.2 seconds.
        Assert.True(bullet.transform.position.x < x - 1);
        Host.Run(1);
        Assert.Empty(FlyingBullets);
    }

    [Fact]
    public void OnScreenButtonsDoWhatTheKeysDo()
    {
        StartLevel();
        Player.Hold("Right", 1);
        Assert.InRange(Player.Position.x, 4.7f, 5.3f);
        Player.Hold("Left", 0.5f);
        Assert.Equal(1, Player.Control.transform.rotation.y);
        Game.Click("Jump");
        Host.Run(0.2f);
        Assert.True(Player.Position.y > 2);
        Game.Click("Fire");
        Assert.Equal("2", Game.Text("Bullets"));
        Assert.Single(FlyingBullets);
    }

    [Fact]
    public void NoBulletsLeftMeansNoShot()
    {
        StartLevel(bullets: 0);
        Player.Press("Space");
        Assert.Equal("0", Game.Text("Bullets"));
        Assert.Empty(FlyingBullets);
    }

    [Fact]
    public void PoolGrowsWhenEveryBulletIsFlying()
    {
        StartLevel(bullets: 9);
        for (int i = 0; i < 6; i++)
        {
            // Six shots out of nine bullets leave three, and all six must be in flight at once.
            Player.Control.Fire();
        }
        Assert.Equal(6, FlyingBullets.Length);
        Assert.Equal("3", Game.Text("Bullets"));
    }
}
