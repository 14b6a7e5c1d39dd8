using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies placed into a loaded level, with the components their scripts get, as a designer would.
public class EnemyTests
{
    const int PlayerMask = 1 << Scenes.PlayerLayer;

    static void StartLevel()
    {
        Game.Start("Level1", ("CurrentLevel", 1), ("Bullet", 9));
        Host.Run(0.5f);
    }

    static GameObject Spawn(string kind, float x, float y)
    {
        var go = new GameObject(kind);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        switch (kind)
        {
            case "Mushroom":
                go.AddComponent<CircleCollider2D>();
                var mushroom = go.AddComponent<MushroomController>();
                (mushroom.minX, mushroom.maxX, mushroom.whatisGround, mushroom.playerLayer) = (x - 2, x + 2, 1 << Scenes.GroundLayer, PlayerMask);
                break;
            case "BuleMushroom":
                go.AddComponent<CircleCollider2D>();
                var blue = go.AddComponent<BuleMushroomMonster>();
                (blue.minX, blue.maxX) = (x - 2, x + 2);
                break;
            case "Frog":
                go.AddComponent<BoxCollider2D>();
                go.AddComponent<Rigidbody2D>();
                var frog = go.AddComponent<FrogMonsterController>();
                (frog.minX, frog.maxX, frog.playerLayer) = (x - 3, x + 3, PlayerMask);
                break;
            case "Bee":
                go.AddComponent<BoxCollider2D>().isTrigger = true;
                go.AddComponent<BeeMonsterControl>().playerLayer = PlayerMask;
                break;
            case "BeeHome":
                go.AddComponent<BoxCollider2D>();
                go.AddComponent<BeeHomeControl>().beeMonster = Host.Prefab(Spawn("Bee", 0, 0));
                break;
            case "Mud":
                go.AddComponent<BoxCollider2D>().isTrigger = true;
                var mud = go.AddComponent<MudMonsterController>();
                (mud.minX, mud.maxX, mud.minY, mud.maxY, mud.isNormal) = (x - 2, x + 2, y, y + 2, true);
                break;
            case "Monkey":
                go.AddComponent<BoxCollider2D>();
                GameObject banana = Host.Prefab(new GameObject("Banana"));
                banana.AddComponent<Rigidbody2D>();
                banana.AddComponent<CircleCollider2D>().radius = 0.2f;
                banana.AddComponent<BananaControl>();
                banana.AddComponent<RotateControl>();
                go.AddComponent<MonkeyMonsterControl>().banana = banana;
                break;
            case "Bat":
                go.AddComponent<BoxCollider2D>();
                var bat = go.AddComponent<BatMonsterController>();
                (bat.minX, bat.maxX, bat.minY, bat.maxY, bat.vX, bat.vY, bat.playerLayer) = (x - 2, x + 2, y - 0.5f, y + 0.5f, 0.05f, 0.01f, PlayerMask);
                break;
            case "Chicken":
                go.AddComponent<BoxCollider2D>();
                GameObject shot = Host.Prefab(new GameObject("ChickenBullet") { tag = "ChickenBullet" });
                shot.AddComponent<BoxCollider2D>().isTrigger = true;
                shot.AddComponent<ChickenBulletController>();
                var chicken = go.AddComponent<ChickenMonsterController>();
                (chicken.minX, chicken.maxX, chicken.playerLayer, chicken.bullet) = (x - 1, x + 1, PlayerMask, shot);
                break;
            case "Tree":
                go.AddComponent<BoxCollider2D>().isTrigger = true;
                var tree = go.AddComponent<TreeMonsterController>();
                (tree.minY, tree.maxY) = (y, y + 2);
                break;
            case "Spider":
                go.AddComponent<BoxCollider2D>();
                new GameObject("Web").transform.SetParent(go.transform);
                var spider = go.AddComponent<SpiderMonsterController>();
                (spider.minY, spider.maxY, spider.playerLayer, spider.posLine) = (y, y + 0.3f, PlayerMask, new GameObject("Thread top"));
                spider.posLine.transform.position = new Vector3(x, y + 5, 0);
                break;
            case "Ball":
                go.AddComponent<BoxCollider2D>().isTrigger = true;
                var ball = go.AddComponent<BallMonsterController>();
                (ball.minY, ball.maxY, ball.speed) = (y, y + 1, 0.01f);
                break;
            case "Roll":
                go.AddComponent<CircleCollider2D>();
                go.AddComponent<Rigidbody2D>();
                go.AddComponent<RollEnemyControl>().playerLayer = PlayerMask;
                break;
            case "Flower":
                go.AddComponent<BoxCollider2D>();
                go.AddComponent<FlowerEnemy>();
                break;
        }
        return go;
    }

    // Fires from x - 3 towards the enemy.
    static void Shoot(GameObject enemy)
    {
        Player.Put(enemy.transform.position.x - 3, 0.5f);
        Host.Step();
        Player.Control.Fire();
        Host.Run(0.5f);
    }

    static void AssertKilled(GameObject enemy, int kills = 1)
    {
        Assert.Equal(kills, PlayerPrefs.GetInt("EnemyKilled"));
        Host.Run(1.6f);
        Assert.False(enemy);
    }

    [Theory]
    [InlineData("Mushroom")]
    [InlineData("BuleMushroom")]
    [InlineData("Frog")]
    [InlineData("Bee")]
    [InlineData("BeeHome")]
    [InlineData("Mud")]
    [InlineData("Monkey")]
    [InlineData("Bat")]
    [InlineData("Chicken")]
    [InlineData("Tree")]
    [InlineData("Spider")]
    [InlineData("Ball")]
    [InlineData("Roll")]
    [InlineData("Flower")]
    public void ABulletKillsIt(string kind)
    {
        StartLevel();
        GameObject enemy = Spawn(kind, 10, 1);
        Host.Step();
        Shoot(enemy);
        Assert.Contains("sound: enemy killed", Host.Lines);
        Host.Run(1.6f);
        Assert.False(enemy);
    }

    [Theory]
    [InlineData("Mushroom", 1.3f)]
    [InlineData("Frog", 1.3f)]
    [InlineData("Bee", 1.1f)]
    [InlineData("Bat", 1.3f)]
    [InlineData("Spider", 1.3f)]
    [InlineData("Roll", 1.3f)]
    public void LandingOnItKillsItAndBouncesThePlayer(string kind, float above)
    {
        StartLevel();
        GameObject enemy = Spawn(kind, 10, 0.5f);
        Host.Step();
        Player.Put(enemy.transform.position.x, enemy.transform.position.y + above);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("EnemyKilled"));
        Assert.True(Player.VelocityY > 0);
        Assert.Equal(3, Game.Get<GameController>().Blood);
        if (kind == "Spider")
        {
            Assert.Null(GameObject.Find("Web"));
        }
    }

    [Theory]
    [InlineData("Mushroom")]
    [InlineData("BuleMushroom")]
    [InlineData("Bee")]
    [InlineData("Mud")]
    [InlineData("Bat")]
    [InlineData("Tree")]
    [InlineData("Ball")]
    [InlineData("Roll")]
    [InlineData("Flower")]
    public void TouchingItCostsAHeartAndUndyingKillsItInstead(string kind)
    {
        StartLevel();
        GameObject enemy = Spawn(kind, 3, 0.5f);
        Player.Put(1.6f, 0.5f);
        Player.Hold("RightArrow", 0.2f);
        Assert.Equal(2, Game.Get<GameController>().Blood);

        if (kind == "Bee" || kind == "Ball")
        {
            return;
        }
        StartLevel();
        enemy = Spawn(kind, 3, 0.5f);
        Player.Control.HasItem("ItemUnDying");
        Player.Put(1.6f, 0.5f);
        Player.Hold("RightArrow", 0.2f);
        Assert.Equal(3, Game.Get<GameController>().Blood);
        AssertKilled(enemy);
    }
}
