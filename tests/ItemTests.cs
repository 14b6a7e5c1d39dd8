/*
 * Tests pickups and blocks in Level1. Every test starts from CurrentLevel 1 with three stored
 * bullets and waits a second before moving the player. The player is placed by coordinate or moved
 * with held keys. Results are read from HUD texts, PlayerPrefs, Host's logged lines and the
 * controller's flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    static void StartLevel()
    {
        // Three stored bullets make one bullet pickup show as 4 in both the HUD and the Bullet
        // pref.
        Game.Start("Level1", ("CurrentLevel", 1), ("Bullet", 3));
        Host.Run(1);
    }

    // Stands under the block at x and jumps into it.
    static void JumpInto(float x)
    {
        // At y 0.5 the player stands on the ground. The 0.2 s wait lets it settle before the jump,
        // and 1.5 s covers the rise, the hit and the landing.
        Player.Put(x, 0.5f);
        Host.Run(0.2f);
        Player.Press("UpArrow");
        Host.Run(1.5f);
    }

    [Fact]
    public void CoinsBulletItemsAndStarsAreCountedAndStored()
    {
        StartLevel();
        // A coin and the bullet item made solid by something else still count once each.
        Game.Find("Coin").GetComponent<BoxCollider2D>().isTrigger = false;
        Game.Find("BulletItem").GetComponent<BoxCollider2D>().isTrigger = false;
        Player.Hold("RightArrow", 0.8f);
        // Walking right for 0.8 s passes three coins. The counter and the stored Coin value both
        // read 3, and the coin sound is logged three times.
        Assert.Equal(("3", 3), (Game.Text("Coins"), PlayerPrefs.GetInt("Coin")));
        Assert.Equal(3, Game.Count("sound: coin"));
        Host.Run(2);
        Assert.Null(Game.Find("Coin"));

        Player.Put(6, 0.5f);
        Host.Run(0.1f);
        Assert.Equal(("4", 4), (Game.Text("Bullets"), PlayerPrefs.GetInt("Bullet")));

        // The two stars sit at (7, 3) and (8, 3). One step at each is enough to take it, so
        // _StarInLevel reads 2 and only the first two star marks show.
        Player.Put(7, 3);
        Host.Step();
        Player.Put(8, 3);
        Host.Step();
        Assert.Equal(2, Game.Get<GameDataController>()._StarInLevel);
        Assert.True(Game.Shown("Star1 got") && Game.Shown("Star2 got") && !Game.Shown("Star3 got"));
    }

    [Fact]
    public void QuestionBlocksGiveTheItemTheirNameSays()
    {
        StartLevel();
        JumpInto(11);
        Assert.Null(Game.Find("Question"));
        Assert.Contains("sound: question break", Host.Lines);
        Assert.True(Game.Text("Coins") == "1" || Game.Text("Bullets") == "4");

        JumpInto(13);
        Assert.True(Player.Control.IsBoot);
        Player.Put(0, 0.5f);
        Player.Hold("RightArrow", 1);
        Assert.InRange(Player.Position.x, 6.6f, 7.4f);
        Player.Press("UpArrow");
        Assert.True(Player.VelocityY > 14); // boots jump at 15, not 13
        Host.Run(9);
        Assert.False(Player.Control.IsBoot);

        // Losing a heart first hides Heart3, so the heart item from the block at 23 can be seen
        // restoring it.
        Game.Get<GameController>().PlayerBleed();
        Assert.False(Game.Shown("Heart3"));
        JumpInto(23);
        Assert.True(Game.Shown("Heart3"));

        JumpInto(21);
        Assert.True(Player.Control.IsMagnet);
        Player.Put(0, 0.5f);
        Host.Run(1);
        // With the magnet on, one second of standing at x 0 pulls in the level's three coins.
        Assert.Equal("3", Game.Text("Coins"));
        Host.Run(9);
        Assert.False(Player.Control.IsMagnet);
    }

    [Fact]
    public void BrickBreaksFromBelowAndByBullet()
    {
        StartLevel();
        JumpInto(25);
        Assert.Null(Game.Find("Brick"));
        Assert.Contains("sound: brick break", Host.Lines);

        StartLevel();
        GameObject brick = Game.Find("Brick");
        // Moving the brick to (1.8, 1.2) puts it in the path of a bullet fired with Space by the
        // player at x 0.
        brick.transform.position = new Vector3(1.8f, 1.2f, 0);
        Player.Put(0, 0.5f);
        Host.Step();
        Player.Press("Space");
        Host.Run(0.2f);
        Rigidbody2D fragment = Game.Find("ChildQuestions").transform.GetChild(16).GetComponent<Rigidbody2D>();
        Assert.True(fragment.velocity.y > 0);
        Host.Run(1);
        Assert.Null(Game.Find("Brick"));
    }

    [Fact]
    public void UndyingMadeSolidByABulletIsStillTakenByWalkingIntoIt()
    {
        StartLevel();
        Player.Put(31, 0.5f);
        Host.Step();
        Player.Control.Fire();
        Host.Run(0.5f);
        // The bullet hit leaves the undying item solid, so this pickup has to work on a collision
        // as well as on a trigger.
        Assert.False(Game.Find("ItemUnDying").GetComponent<BoxCollider2D>().isTrigger);
        Player.Hold("RightArrow", 1);
        Assert.True(Player.Control.IsUnDying);
        Assert.Contains("log: Undying", Host.Lines);
    }

    [Fact]
    public void UndyingBlinksForEightSecondsAndKillsWhatItTouches()
    {
        StartLevel();
        Player.Put(34, 1);
        Host.Run(0.2f);
        Assert.True(Player.Control.IsUnDying);
        Assert.Contains("log: Undying", Host.Lines);
        Player.Put(Game.Find("Mushroom").transform.position.x, 0.5f);
        Host.Run(0.2f);
        // Touching the mushroom while undying kills it and counts one EnemyKilled, but costs no
        // heart, so Blood stays 3.
        Assert.Equal(1, PlayerPrefs.GetInt("EnemyKilled"));
        Assert.Equal(3, Game.Get<GameController>().Blood);
        Host.Run(8);
        Assert.False(Player.Control.IsUnDying);
    }
}
