/*
 * Tests the home screen, level map, play menu, shop and loading screen, each started from its own
 * scene with chosen prefs. Map state comes from PlayerPrefs keys such as LevelN and StarLevelN.
 * The tests read it back from the names of shown objects, from texts and from stored values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void HomePlaysMusicRatesAndOpensTheMapBehindTheLoadingOverlay()
    {
        Game.Start("Home");
        Assert.Contains("music: music normal 1", Host.Lines);
        Game.Click("Rate");
        Assert.Contains("url: ", Host.Lines);
        Game.Click("Play");
        // The loading text gains a dot every half second, and the new scene is in place 1.1 s
        // after the click.
        Assert.Equal("LOADING.", Game.Text("LoadingText"));
        Host.Run(0.5f);
        Assert.Equal("LOADING..", Game.Text("LoadingText"));
        Host.Run(0.6f);
        Assert.Equal("LevelManager", Host.SceneName);
    }

    [Fact]
    public void MapShowsStoredProgressAndOpensTheChosenLevel()
    {
        Game.Start("LevelManager", ("StarLevel1", 2), ("Level2", 1), ("TotalStars1", 2), ("Coin", 150));
        // The stars text pairs TotalStars1 with 45, and Coins shows the stored 150.
        Assert.Equal(("World 1", "2/45", "150"), (Game.Text("World"), Game.Text("Stars"), Game.Text("Coins")));
        Assert.True(Game.Shown("Level1 star2") && !Game.Shown("Level1 star3"));
        Assert.True(Game.Shown("Level2 unlocked") && Game.Shown("Level3 lock"));
        // A locked level refuses the click, so Host.Click is called directly and returns false
        // rather than failing through Game.Click.
        Assert.False(Host.Click("Level3"));
        // Level1 and Bullet were not given, so opening the map itself stores 1 and 3 for them.
        Assert.Equal((1, 3), (PlayerPrefs.GetInt("Level1"), PlayerPrefs.GetInt("Bullet")));

        Game.Click("Level1");
        Assert.Equal("World 1-1", Game.Text("LevelName"));
        Assert.True(Game.Shown("Star2") && !Game.Shown("Star3"));
        Game.Click("Cancel");
        Assert.False(Game.Shown("PlayMenu"));

        Game.Click("Next");
        // Next moves to world 2. It stores 2 in World and shows a page that begins at Level16
        // without Level1.
        Assert.Equal(("World 2", "0/45", 2), (Game.Text("World"), Game.Text("Stars"), PlayerPrefs.GetInt("World")));
        Assert.True(Game.Shown("Level16") && !Game.Shown("Level1"));
        Game.Click("Previous");
        Assert.Equal("World 1", Game.Text("World"));
        Game.Click("Invite");
        Assert.Equal(1, PlayerPrefs.GetInt("InviteAds"));

        Game.Click("Level1");
        Game.Click("Play");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Game.AssertLoaded("Level1");
    }

    [Fact]
    public void MapHomeButtonGoesHome()
    {
        Game.Start("LevelManager");
        Game.Click("Home");
        Game.AssertLoaded("Home");
    }

    [Fact]
    public void BossOpensOnlyAfterItsLastLevelHasAStar()
    {
        // Level15 is unlocked but has no star, so clicking Boss1 opens no play menu.
        Game.Start("LevelManager", ("Level15", 1));
        Game.Click("Boss1");
        Assert.False(Game.Shown("PlayMenu"));

        // With a star on level 30, Boss1 shows as unlocked. Boss2 still shows its locked mark, yet
        // clicking it opens the play menu with the Boss2 locked sprite as the box.
        Game.Start("LevelManager", ("Level30", 1), ("StarLevel30", 1), ("Boss1", 1));
        Assert.True(Game.Shown("Boss1 unlocked") && !Game.Shown("Boss1 locked"));
        Assert.True(Game.Shown("Boss2 locked"));
        Game.Click("Boss2");
        Assert.Equal("Boss", Game.Text("LevelName"));
        Assert.Equal("Boss2 locked", Game.Find("BoxPrice").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Game.Click("Play");
        Assert.Equal(-2, PlayerPrefs.GetInt("CurrentLevel"));
        Game.AssertLoaded("LevelBoss2");

        // The play menu shows the open box only for a boss that has been beaten.
        Game.Start("LevelManager", ("Level15", 1), ("StarLevel15", 2), ("Boss1", 1), ("Level45", 1), ("StarLevel45", 3));
        Game.Click("Boss1");
        Assert.True(Game.Shown("PlayMenu") && Game.Shown("BoxPrice") && Game.Shown("BoxPriceUnlock"));
        Game.Click("Cancel");
        // Boss3 has no stored value, so its play menu shows the box without BoxPriceUnlock.
        Game.Click("Boss3");
        Assert.True(Game.Shown("BoxPrice") && !Game.Shown("BoxPriceUnlock"));
    }

    [Fact]
    public void ShopShowsAndChangesCoins()
    {
        Game.Start("LevelManager", ("Coin", 50));
        Game.Click("Shop");
        Assert.Equal("50", Game.Text("ShopCoins"));
        ShopManager shop = ShopManager.Instance;
        // AddCoins takes negative amounts too: 50 + 100 - 30 gives 120 in the shop text and in the
        // stored Coin.
        shop.AddCoins(100);
        shop.AddCoins(-30);
        Assert.Equal(("120", 120), (Game.Text("ShopCoins"), PlayerPrefs.GetInt("Coin")));
        shop.LoadPrice(new List<string> { "$0.99", "$1.99" });
        Assert.Equal(("$0.99", "$1.99"), (Game.Text("Price1"), Game.Text("Price2")));
        Game.Click("Rate");
        Assert.Contains(Host.Lines, l => l.StartsWith("url: https://"));
        Game.Click("Close");
        Assert.False(Game.Shown("ShopMenu"));
        // Closing the shop leaves the map's own Coins text updated to 120 as well.
        Assert.Equal("120", Game.Text("Coins"));
    }

    [Fact]
    public void MapShowsABannerAndAnInterstitial()
    {
        Game.Start("LevelManager");
        // Opening the map is expected to show each ad exactly once.
        Assert.Equal(1, Game.Count("ad: banner shown"));
        Assert.Equal(1, Game.Count("ad: interstitial shown"));
    }

    [Fact]
    public void UnknownSceneLeavesTheCurrentOne()
    {
        Game.Start("Home");
        // Loading an unknown scene logs an error and leaves Home in place after the wait.
        Object.FindObjectOfType<LoadingScreen>().LoadLevel("Nowhere");
        Host.Run(1.5f);
        Assert.Equal("Home", Host.SceneName);
        Assert.Contains(Host.Lines, l => l.StartsWith("error: Scene 'Nowhere'"));
    }
}
