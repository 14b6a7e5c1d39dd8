/*
 * Tests a level's course: hearts, death, the continue offer after the checkpoint, winning with
 * stars, and the pause menu. StartLevel adds CurrentLevel for the chosen level to any given prefs,
 * then waits a second so that later placements act on a settled scene. Die calls PlayerBleed three
 * times, which takes Blood from 3 to 0. Results are read from the GameController, the player's
 * flags, UI texts, PlayerPrefs and Host's logged lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests
{
    static void StartLevel(int level = 1, params (string, int)[] prefs)
    {
        // Append puts CurrentLevel last, so a caller's own CurrentLevel would be stored first and
        // then overwritten.
        Game.Start("Level" + level, prefs.Append(("CurrentLevel", level)).ToArray());
        Host.Run(1);
    }

    static GameController Controller => Game.Get<GameController>();

    static void Die()
    {
        for (int i = 0; i < 3; i++)
        {
            Controller.PlayerBleed();
        }
    }

    [Fact]
    public void EnemyTouchCostsAHeartThenThreeHitsEndTheGame()
    {
        StartLevel();
        GameObject mushroom = Game.Find("Mushroom");
        // The loop expects Blood to be 2, 1 and then 0 after each touch. Each touch comes from
        // walking right for 0.3 s from 1.5 left of the mushroom.
        for (int hearts = 2; hearts >= 0; hearts--)
        {
            Player.Put(mushroom.transform.position.x - 1.5f, 0.5f);
            Player.Control.MoveRightDown();
            Host.Run(0.3f);
            Player.Control.MoveRightUp();
            Assert.Equal(hearts, Controller.Blood);
            // On the first touch the test also checks the bleed state and the knockback. A second
            // touch straight after must cost nothing, leaving Blood at 2.
            if (hearts == 2)
            {
                Assert.True(Player.Control.IsBleed);
                // The mushroom has turned at 27 and heads right, so it knocks the player right.
                Assert.Equal(1, mushroom.transform.rotation.y, 3);
                Assert.True(Player.Control.GetComponent<Rigidbody2D>().velocity.x > 0);
                Assert.Equal("Bleed", Player.Control.tag);
                Player.Put(mushroom.transform.position.x - 1.5f, 0.5f);
                Player.Control.MoveRightDown();
                Host.Run(0.3f);
                Player.Control.MoveRightUp();
                Assert.Equal(2, Controller.Blood);
            }
            // The 1.5 s wait is long enough for the next touch to cost a heart again.
            Host.Run(1.5f);
        }
        Assert.True(Player.Control.IsDead);
        Assert.False(Game.Shown("Heart1"));
        Assert.True(Player.Position.y < -4);
        Assert.True(Game.Shown("GameOverMenu"));
        // World 1-1 is the label expected for CurrentLevel 1.
        Assert.Equal("World 1-1", Game.Text("GameOverLevel"));
        Assert.Contains("sound: die", Host.Lines);
        Assert.Contains("ad: interstitial shown", Host.Lines);
    }

    [Fact]
    public void FallingIntoTheGapEndsTheGame()
    {
        StartLevel();
        // x 14 is just before the gap, and 0.4 s of walking right carries the player in. The fall
        // is expected to vibrate, play the death sound and end the game.
        Player.Put(14, 0.5f);
        Player.Hold("RightArrow", 0.4f);
        Host.Run(1.5f);
        Assert.Contains("vibrate", Host.Lines);
        Assert.True(Game.Shown("GameOverMenu"));
        Assert.Contains("sound: die", Host.Lines);
    }

    [Fact]
    public void AfterTheCheckpointContinueCountsDownThenGameOver()
    {
        StartLevel(1, ("Coin", 50));
        Player.Put(19, 0.5f);
        Host.Run(1);
        Assert.Contains("sound: checkpoint", Host.Lines);
        Assert.True(Game.Find("Checkpoint flag").transform.position.y > 2);
        Die();
        Host.Run(1.2f);
        Assert.Equal("5", Game.Text("ContinueTime"));
        // Fifty coins are too few to continue, so the button is drawn at alpha 0.3. Clicking it
        // lets the countdown carry on.
        Assert.Equal(0.3f, Game.Find("Continue").GetComponent<Image>().color.a, 3);
        Game.Click("Continue");
        Host.Run(1);
        // The countdown starts at 5 and drops by one each second: 4 after one second, 1 after
        // three more, and one second later the menu is gone.
        Assert.Equal("4", Game.Text("ContinueTime"));
        Host.Run(3);
        Assert.Equal("1", Game.Text("ContinueTime"));
        Host.Run(1);
        Assert.False(Game.Shown("ContinueMenu"));
        Host.Run(1.5f);
        Assert.True(Game.Shown("GameOverMenu"));
        // The coins stay at 50, so the refused continue cost nothing.
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void AMushroomKnocksAStandingPlayerBackALittleAndThreeTouchesAfterTheCheckpointBringContinue()
    {
        StartLevel();
        Player.Put(19, 0.5f);
        Host.Run(0.5f);
        // Each pass puts the player at 26.5 and steps until Blood drops, then records the x where
        // the hit happened.
        for (int hearts = 2; hearts >= 0; hearts--)
        {
            Player.Put(26.5f, 0.5f);
            while (Controller.Blood > hearts)
            {
                Host.Step();
            }
            float hurtAt = Player.Position.x;
            Host.Run(1.5f);
            if (hearts > 0)
            {
                // A standing player who is pushed back must land within 4 units left of the hit
                // spot and be back on the ground at y 0.5.
                Assert.InRange(Player.Position.x, hurtAt - 4, hurtAt);
                Assert.Equal(0.5f, Player.Position.y, 1);
            }
        }
        Assert.True(Game.Shown("ContinueMenu"));
    }

    [Fact]
    public void ContinueWithAHundredCoinsRespawnsAtTheCheckpoint()
    {
        StartLevel(1, ("Coin", 150));
        Player.Put(19, 0.5f);
        Host.Run(0.5f);
        Die();
        Host.Run(1.5f);
        // With 150 coins the Continue button is fully opaque. Taking it costs 100, leaving 50, and
        // respawns the player at the checkpoint x 19 with three hearts.
        Assert.Equal(1, Game.Find("Continue").GetComponent<Image>().color.a);
        Game.Click("Continue");
        Assert.False(Game.Shown("ContinueMenu"));
        Host.Run(1.2f);
        Assert.Equal(19, Player.Position.x, 1);
        Assert.Equal(3, Controller.Blood);
        Assert.False(Player.Control.IsDead);
        Assert.Equal(("50", 50), (Game.Text("Coins"), PlayerPrefs.GetInt("Coin")));
        // Six more seconds, beyond the continue countdown, pass without a game-over menu.
        Host.Run(6);
        Assert.False(Game.Shown("GameOverMenu"));
    }

    [Fact]
    public void RamieKillsUnlessUndyingAndGameOverObjectsEndTheGame()
    {
        StartLevel();
        var ramie = new GameObject("Ramie") { tag = "Ramie" };
        ramie.AddComponent<BoxCollider2D>();
        ramie.transform.position = new Vector3(-3, 0.5f, 0);
        // HasItem with ItemUnDying grants the undying state directly, so walking into the Ramie
        // object leaves the player alive.
        Player.Control.HasItem("ItemUnDying");
        Player.Put(-1.5f, 0.5f);
        Player.Hold("LeftArrow", 0.5f);
        Assert.False(Player.Control.IsDead);
        // After 8 s the undying state has ended, and the same walk kills the player.
        Host.Run(8);
        Player.Put(-1.5f, 0.5f);
        Player.Hold("LeftArrow", 0.5f);
        Assert.True(Player.Control.IsDead);

        StartLevel();
        // Any trigger tagged Game Over ends the game on contact.
        var lava = new GameObject("Lava") { tag = "Game Over" };
        lava.AddComponent<BoxCollider2D>().isTrigger = true;
        lava.transform.position = new Vector3(3, 0.5f, 0);
        Player.Put(3, 0.5f);
        Host.Run(1);
        Assert.True(Controller.isGameOver);
        Assert.True(Game.Shown("GameOverMenu"));
    }

    [Fact]
    public void TargetWinsShowsStarsOneByOneAndStoresProgress()
    {
        StartLevel();
        // Taking both stars first makes the win worth two stars.
        Player.Put(7, 3);
        Host.Step();
        Player.Put(8, 3);
        Host.Step();
        Player.Put(38, 0.5f);
        Host.Run(0.5f);
        // Half a second after reaching the target, the flag has risen but the win menu is not yet
        // shown. The menu appears within the next 0.6 s, and then the stars appear one per 0.7 s.
        Assert.True(Game.Find("Target flag").transform.position.y > 0);
        Assert.False(Game.Shown("WinMenu"));
        Host.Run(0.6f);
        Assert.Equal("World 1-1", Game.Text("WinLevel"));
        Assert.Contains("sound: win", Host.Lines);
        Assert.False(Game.Shown("WinStar1"));
        Host.Run(0.7f);
        Assert.True(Game.Shown("WinStar1") && !Game.Shown("WinStar2"));
        Host.Run(0.7f);
        Assert.True(Game.Shown("WinStar2") && !Game.Shown("WinStar3"));
        Assert.True(Game.Shown("WinButtons"));
        Assert.Contains("ad: interstitial shown", Host.Lines);
        // The win stores 2 in StarLevel1 and TotalStars1, and unlocks the next level by storing 1
        // in Level2.
        Assert.Equal((2, 2, 1), (PlayerPrefs.GetInt("StarLevel1"), PlayerPrefs.GetInt("TotalStars1"), PlayerPrefs.GetInt("Level2")));

        Game.Click("Next");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Game.AssertLoaded("level2");
    }

    [Fact]
    public void ReplayWithFewerStarsLowersNothing()
    {
        // A one-star win keeps the stored best of 3 and the stored total of 5.
        StartLevel(1, ("StarLevel1", 3), ("TotalStars1", 5));
        Player.Put(7, 3);
        Host.Step();
        Controller.WinGame();
        Assert.Equal((3, 5), (PlayerPrefs.GetInt("StarLevel1"), PlayerPrefs.GetInt("TotalStars1")));
        Host.Run(1);
        Game.Click("Replay");
        Assert.Equal(3, PlayerPrefs.GetInt("Bullet"));
        Game.AssertLoaded("level1");
    }

    [Fact]
    public void AfterEveryFifteenthLevelComesABoss()
    {
        StartLevel(15);
        Controller.WinGame();
        Host.Run(1);
        Game.Click("Next");
        // Next after level 15 stores CurrentLevel -1 and loads LevelBoss1, just as -2 goes with
        // LevelBoss2 in the map tests.
        Assert.Equal(-1, PlayerPrefs.GetInt("CurrentLevel"));
        Game.AssertLoaded("LevelBoss1");
    }

    [Fact]
    public void WinMapButtonOpensTheMapWithTheNextLevelUnlocked()
    {
        StartLevel();
        Controller.WinGame();
        Host.Run(1);
        Game.Click("Map");
        Game.AssertLoaded("LevelManager");
        Assert.True(Game.Shown("Level2 unlocked"));
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuResumesReplaysAndMutes()
    {
        StartLevel();
        Assert.Contains("ad: banner hidden", Host.Lines);
        Assert.Contains(Host.Lines, l => l.StartsWith("music: music normal"));
        Game.Click("Pause");
        Assert.Equal("World 1-1", Game.Text("PauseLevel"));
        Assert.Contains("ad: interstitial shown", Host.Lines);
        float x = Player.Position.x;
        Player.Hold("RightArrow", 1);
        Assert.Equal(x, Player.Position.x);

        // The first Sound click mutes: Fire logs no fire sound, Mute is stored as 1 and SoundOn is
        // hidden. The second click undoes each of these.
        Game.Click("Sound");
        // The log is cleared so that only lines written while muted are checked.
        Host.Lines.Clear();
        Player.Control.Fire();
        Assert.DoesNotContain("sound: fire", Host.Lines);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        Assert.False(Game.Shown("SoundOn"));
        Game.Click("Sound");
        Assert.True(Game.Shown("SoundOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mute"));

        Game.Click("Resume");
        Player.Hold("RightArrow", 1);
        Assert.True(Player.Position.x > x + 3);
        Game.Click("Pause");
        Game.Click("Replay");
        Game.AssertLoaded("level1");
        Host.Run(0.5f);
        Game.Click("Pause");
        Game.Click("Map");
        Game.AssertLoaded("LevelManager");
    }

    [Fact]
    public void MuteIsKeptOnTheNextStart()
    {
        Game.Start("Home", ("Mute", 1));
        Game.Click("Play");
        // A stored Mute of 1 keeps every sound and music line out of the log, from the home screen
        // through to the map.
        Assert.DoesNotContain(Host.Lines, l => l.StartsWith("sound:") || l.StartsWith("music:"));
    }
}
