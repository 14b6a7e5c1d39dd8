/*
 * Each boss level starts with PlayerPrefs seeded by Game.Start. The test checks the boss's own
 * moves, then beats it with repeated shots until PlayerPrefs "Boss"+number becomes 1. Every test
 * calls StartBoss first. ShootUntilBeaten must run before AssertRewarded, because the reward
 * checks expect the flag already set and then wait for the win screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    static void StartBoss(int number)
    {
        // CurrentLevel holds the negated boss number. The 90 bullets cover the loop's 80 shots at
        // most, plus the two final ones.
        Game.Start("LevelBoss" + number, ("CurrentLevel", -number), ("Bullet", 90), ("Coin", 0));
        Host.Run(0.5f);
    }

    // Fires from the start, facing right, until the boss falls (bees and leaps may take some shots).
    static void ShootUntilBeaten(int number)
    {
        // Each round puts the player back at (0, 0.5) and fires once, then steps up to 30 times.
        // Both loops stop as soon as the boss flag is set.
        for (int i = 0; i < 80 && PlayerPrefs.GetInt("Boss" + number) == 0; i++)
        {
            Player.Put(0, 0.5f);
            Player.Control.Fire();
            for (int step = 0; step < 30 && PlayerPrefs.GetInt("Boss" + number) == 0; step++)
            {
                Host.Step();
            }
        }
        // Two more bullets and a touch meet the falling boss: it falls once and hurts no more.
        int blood = Game.Get<GameController>().Blood;
        // The player stands 1.6 to the left of the boss's centre, at the boss's current x rather
        // than its spawn.
        Player.Put(Game.Find("Boss" + number).transform.position.x - 1.6f, 0.5f);
        Player.Control.Fire();
        Host.Run(0.1f);
        Player.Control.Fire();
        Host.Run(1);
        Assert.Equal(blood, Game.Get<GameController>().Blood);
    }

    // Boss 1 and 3 pay 101 times 1 and 3 coins, boss 2 pays 301 times 1 (besides the level's coins
    // the player picks up), and the win comes once.
    static void AssertRewarded(int number)
    {
        Assert.Equal(1, PlayerPrefs.GetInt("Boss" + number));
        Host.Run(7);
        Assert.Equal("COMPLETED", Game.Text("WinLevel"));
        // For boss 3 the base is 101 × 3 = 303; boss 2 is special-cased to 301. Each coin sound
        // heard during the run adds one more.
        Assert.Equal((number == 2 ? 301 : 101 * number) + Game.Count("sound: coin"), PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, Game.Count("sound: win"));
        Assert.True(PlayerPrefs.GetInt("EnemyKilled") >= 1);
        Assert.True(Game.Shown("Replay") && Game.Shown("Map") && !Game.Shown("Next"));
    }

    [Fact]
    public void Boss1WalksItsPathDropsEnemiesAndFallsToBullets()
    {
        StartBoss(1);
        Transform boss = Game.Find("Boss1").transform;
        // minX starts at the spawn x and keeps the leftmost x over 500 steps. Precision 0 means
        // the leftmost point must round to 6.
        float minX = boss.position.x;
        for (int i = 0; i < 500; i++)
        {
            Host.Step();
            minX = System.Math.Min(minX, boss.position.x);
        }
        Assert.Equal(6, minX, 0);
        Assert.Contains(Host.ActiveObjects, o => o.name.EndsWith("(Clone)") && o.name.Contains("Mushroom"));
        // Touched from its right, the boss knocks the player right, away from it.
        Player.Put(boss.position.x + 1.6f, 0.5f);
        Host.Run(0.1f);
        // One touch takes the player from 3 hearts to 2 within 0.1 s.
        Assert.Equal(2, Game.Get<GameController>().Blood);
        Assert.True(Player.Control.GetComponent<Rigidbody2D>().velocity.x > 0);
        ShootUntilBeaten(1);
        AssertRewarded(1);
    }

    [Fact]
    public void EnemiesDroppedByBoss1StayOnTheFloor()
    {
        StartBoss(1);
        Player.Put(-6.5f, 11.5f);
        for (int i = 0; i < 1500; i++)
        {
            Host.Step();
            // Every step checks all active objects named Mushroom, dropped clones included. It
            // fails at the first one below y 0.4, naming it and its position.
            Assert.All(Host.ActiveObjects.Where(o => o.name.Contains("Mushroom")), o => Assert.True(o.transform.position.y >= 0.4f, o.name + " at " + o.transform.position));
        }
        Assert.Contains(Host.ActiveObjects, o => o.name.EndsWith("(Clone)") && o.name.Contains("Mushroom"));
    }

    [Fact]
    public void Boss2AttacksWithBeeHomesAndFallsToBullets()
    {
        StartBoss(2);
        Host.Run(4);
        Assert.True(Game.Shown("BeeHome1") && Game.Shown("BeeHome2"));
        // After 4 s both bee homes are shown and the boss's Animator has isAttack set.
        Assert.True(Game.Find("Boss2").GetComponent<Animator>().GetBool("isAttack"));
        Host.Run(3);
        Assert.Contains(Host.ActiveObjects, o => o.name == "Bee(Clone)");
        ShootUntilBeaten(2);
        AssertRewarded(2);
    }

    [Fact]
    public void Boss3RollsTurnsAtWallsAndFallsToBullets()
    {
        StartBoss(3);
        float x = Game.Find("Boss3").transform.position.x;
        Host.Run(1);
        // Within one second the boss has rolled more than 2 units left of its spawn.
        Assert.True(Game.Find("Boss3").transform.position.x < x - 2);
        ShootUntilBeaten(3);
        AssertRewarded(3);
    }

    [Fact]
    public void BossLevelDropsBulletsEveryFiveSeconds()
    {
        StartBoss(2);
        Host.Run(4.6f);
        // Single fails on zero or several pickups, so exactly one bullet pickup exists at 4.6 s.
        // Four seconds later the reference converts to false, as a destroyed object does.
        GameObject drop = Host.ActiveObjects.Single(o => o.name == "BulletItem(Clone)");
        Host.Run(4);
        Assert.False(drop);
    }

    [Fact]
    public void BeatenBossShowsUnlockedOnTheMap()
    {
        StartBoss(1);
        // Die is called directly, skipping the fight. The map is opened after 3 s, and 1.1 s later
        // it must show the unlocked entry.
        Object.FindObjectOfType<Boss1>().Die();
        Host.Run(3);
        Game.Click("Map");
        Host.Run(1.1f);
        Assert.True(Game.Shown("Boss1 unlocked"));
    }
}
