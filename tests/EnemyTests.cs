/*
 * The tests build enemies by hand inside Level1. Spawn gives each kind a collider, its script and
 * a patrol range around its spawn point. The tests then check kills by bullet and by stomping,
 * touch damage and the ItemUnDying exception, patrol limits, spawning and shooting. Every test, or
 * each half of a two-part test, calls StartLevel before spawning anything. Timings rely on
 * Host.Run and Host.Step advancing the same frame clock the physics uses, 0.02 s per step.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies placed into a loaded level, with the components their scripts get, as a designer would.
public class EnemyTests
{
    /// <summary>
    /// The player layer's bit, in the same form Physics2D tests against `layerMask &amp; 1 &lt;&lt;
    /// layer`.
    /// </summary>
    const int PlayerMask = 1 << Scenes.PlayerLayer;

    static void StartLevel()
    {
        // Level1 starts with CurrentLevel 1 and 9 bullets, which covers the two shots fired in
        // ABulletKillsIt.
        Game.Start("Level1", ("CurrentLevel", 1), ("Bullet", 9));
        Host.Run(0.5f);
    }

    /// <summary>
    /// Every kind gets an Animator and a SpriteRenderer. Bee, Mud, Tree and Ball get trigger
    /// colliders, which the physics stub leaves out of push-out, so they only receive trigger
    /// messages. Only Frog and Roll get a Rigidbody2D, so only they feel gravity and are pushed out
    /// of solids. The others move by their scripts alone. An unknown kind returns a bare object
    /// with just those two components.
    /// </summary>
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
                // The recursive Spawn builds a bee at the origin and registers it as the prefab
                // the home clones. Those clones appear as "Bee(Clone)" in later tests.
                go.AddComponent<BeeHomeControl>().beeMonster = Host.Prefab(Spawn("Bee", 0, 0));
                break;
            case "Mud":
                go.AddComponent<BoxCollider2D>().isTrigger = true;
                var mud = go.AddComponent<MudMonsterController>();
                (mud.minX, mud.maxX, mud.minY, mud.maxY, mud.isNormal) = (x - 2, x + 2, y, y + 2, true);
                break;
            case "Monkey":
                go.AddComponent<BoxCollider2D>();
                // The banana prefab has its own Rigidbody2D and a 0.2 circle, so thrown copies
                // fall under gravity.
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
                // The chicken's shot prefab is a tagged trigger box.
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
                // Web is added before the script, so it becomes child 0. The thread's LineRenderer
                // is later read from child 1.
                new GameObject("Web").transform.SetParent(go.transform);
                var spider = go.AddComponent<SpiderMonsterController>();
                (spider.minY, spider.maxY, spider.playerLayer, spider.posLine) = (y, y + 0.3f, PlayerMask, new GameObject("Thread top"));
                // The thread's anchor sits 5 above the spawn, so a spider at (14, 1) draws its
                // line from (14, 6).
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

    /// <summary>
    /// The kill counter is checked first. 1.6 s later the enemy must be destroyed, which makes the
    /// reference convert to false.
    /// </summary>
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
        // The first Step lets the new enemy's scripts start. The player is then put 6 units to its
        // left, at x = 4 for a spawn at 10, and fires twice 0.1 s apart.
        GameObject enemy = Spawn(kind, 10, 1);
        Host.Step();
        Player.Put(X(enemy) - 6, 0.5f);
        Host.Step();
        Player.Control.Fire();
        Host.Run(0.1f);
        Player.Control.Fire();
        Host.Run(1.2f);
        // The second bullet and the player meet a dying enemy: no second kill, no lost heart.
        Assert.Equal(1, Game.Count("sound: enemy killed"));
        // Standing on the dying enemy for 0.1 s must not cost a heart.
        Player.Put(X(enemy), Y(enemy));
        Host.Run(0.1f);
        Assert.Equal(3, Game.Get<GameController>().Blood);
        AssertKilled(enemy);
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
        // The player starts `above` units over the enemy, 1.1 for the Bee and 1.3 for the rest.
        // After one step the stomp must already count a kill, give the player upward speed and
        // cost no heart.
        Player.Put(enemy.transform.position.x, enemy.transform.position.y + above);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("EnemyKilled"));
        Assert.True(Player.VelocityY > 0);
        Assert.Equal(3, Game.Get<GameController>().Blood);
        if (kind == "Spider")
        {
            // The spider's Web child is gone once the spider is stomped.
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
        // The player starts at 1.6 and holds right for 0.2 s toward an enemy at 3, losing one of 3
        // hearts.
        Player.Put(1.6f, 0.5f);
        Player.Hold("RightArrow", 0.2f);
        Assert.Equal(2, Game.Get<GameController>().Blood);

        // Bee and Ball skip the ItemUnDying half.
        if (kind == "Bee" || kind == "Ball")
        {
            return;
        }
        StartLevel();
        enemy = Spawn(kind, 3, 0.5f);
        // With ItemUnDying the same walk keeps all 3 hearts and kills the enemy instead.
        Player.Control.HasItem("ItemUnDying");
        Player.Put(1.6f, 0.5f);
        Player.Hold("RightArrow", 0.2f);
        Assert.Equal(3, Game.Get<GameController>().Blood);
        AssertKilled(enemy);
    }

    static float X(GameObject go) => go.transform.position.x;
    static float Y(GameObject go) => go.transform.position.y;

    [Fact]
    public void WalkersPatrolTheirRangeAndTurn()
    {
        StartLevel();
        GameObject mushroom = Spawn("Mushroom", 10, 0.5f), mud = Spawn("Mud", 10, 3), bat = Spawn("Bat", 10, 6);
        GameObject frog = Spawn("Frog", 4, 0.5f);
        float minX = 10, maxX = 10, frogX = X(frog), batTop = 6;
        // After 0.5 s the mushroom has walked left to about 9, rounded to a whole number.
        Host.Run(0.5f);
        Assert.Equal(9, X(mushroom), 0);
        for (int i = 0; i < 250; i++)
        {
            Host.Step();
            (minX, maxX) = (Math.Min(minX, X(mushroom)), Math.Max(maxX, X(mushroom)));
            batTop = Math.Max(batTop, Y(bat));
            Assert.InRange(X(mud), 7.9f, 12.1f);
            Assert.InRange(X(bat), 7.9f, 12.1f);
        }
        Assert.Equal(8, minX, 0);
        Assert.Equal(12, maxX, 0);
        Assert.Equal(6.5f, batTop, 1);
        // The frog at 4 has moved more than 0.3 left.
        Assert.True(X(frog) < frogX - 0.3f);
    }

    [Fact]
    public void FrogHopsToBothEndsOfItsRangeAndTurnsAtEach()
    {
        StartLevel();
        GameObject frog = Spawn("Frog", 10, 0.5f);
        var control = frog.GetComponent<FrogMonsterController>();
        (control.minX, control.maxX) = (9, 11);
        float scale = frog.transform.localScale.x;
        var turnedAt = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 1000; i++)
        {
            Host.Step();
            if (frog.transform.localScale.x != scale)
            {
                scale = frog.transform.localScale.x;
                turnedAt.Add(X(frog));
            }
        }
        // In 1000 steps the frog turns exactly twice: first at 9, then at 11, to two decimals.
        Assert.Equal(2, turnedAt.Count);
        Assert.Equal(9, turnedAt[0], 2);
        Assert.Equal(11, turnedAt[1], 2);
    }

    [Fact]
    public void BeesChaseThePlayerAndTheirHomeSendsOneEveryFourSeconds()
    {
        StartLevel();
        GameObject home = Spawn("BeeHome", 3, 3);
        Host.Run(0.1f);
        // A home at (3, 3) has sent one bee within 0.1 s, and a second 4 s later.
        Assert.Single(Host.ActiveObjects, o => o.name == "Bee(Clone)");
        Host.Run(4);
        GameObject[] bees = Host.ActiveObjects.Where(o => o.name == "Bee(Clone)").ToArray();
        Assert.Equal(2, bees.Length);
        // The first bee is already left of the home's x.
        Assert.True(X(bees[0]) < 3);
        Player.Put(20, 0.5f);
        Host.Run(4.1f);
        // With the player moved to x = 20, the count is still two after another 4.1 s.
        Assert.Equal(2, Host.ActiveObjects.Count(o => o.name == "Bee(Clone)"));
    }

    [Fact]
    public void MonkeyThrowsBananasAndChickenFiresWhenThePlayerIsAhead()
    {
        StartLevel();
        GameObject monkey = Spawn("Monkey", 5, 1);
        Host.Run(0.1f);
        // 0.1 s after spawning, the monkey's rotation.y is 0.
        Assert.Equal(0, monkey.transform.rotation.y);
        Host.Run(1.6f);
        // At 1.7 s two bananas exist. Within 4 s more at least one heart is lost.
        Assert.Equal(2, Host.ActiveObjects.Count(o => o.name == "Banana(Clone)"));
        Host.Run(4);
        Assert.True(Game.Get<GameController>().Blood < 3);

        StartLevel();
        Player.Put(-3, 0.5f);
        // The chicken patrols 2..4 with the player at -3, to its left.
        GameObject chicken = Spawn("Chicken", 3, 0.5f);
        Host.Run(1);
        GameObject shot = Host.ActiveObjects.First(o => o.name == "ChickenBullet(Clone)");
        // Within 1 s its shot is left of the chicken. A second later the player is down to 2
        // hearts and that shot is destroyed.
        Assert.True(X(shot) < 3);
        Host.Run(1);
        Assert.Equal(2, Game.Get<GameController>().Blood);
        Assert.False(shot);
    }

    [Fact]
    public void ABananaThatReachesAStandingPlayerCostsOneHeartAndIsGone()
    {
        StartLevel();
        Spawn("Monkey", -3, 1);
        Host.Run(1.2f);
        // A monkey at -3 hits the player within 1.2 s: exactly one heart is lost and no banana is
        // left.
        Assert.Equal(2, Game.Get<GameController>().Blood);
        Assert.DoesNotContain(Host.ActiveObjects, o => o.name == "Banana(Clone)");
    }

    [Fact]
    public void ClimbersGoUpAndDownWithPausesAndSpiderDrawsItsThread()
    {
        StartLevel();
        // The ranges are tree 1..3, spider 1..1.3 and ball 1..2, and Ramie's is set to 1..2 below.
        // Expected heights are compared to one decimal.
        GameObject tree = Spawn("Tree", 10, 1), spider = Spawn("Spider", 14, 1), ball = Spawn("Ball", 18, 1);
        var ramie = new GameObject("Ramie").AddComponent<RamieController>();
        ramie.transform.position = new Vector3(22, 1, 0);
        (ramie.minY, ramie.maxY) = (1, 2);
        Host.Run(1);
        Assert.Equal(1.7f, Y(tree), 1);
        Assert.Equal(1.3f, Y(spider), 1);
        var line = spider.transform.GetChild(1).GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(14, 6, 0), line.GetPosition(0));
        // The line runs from the anchor at (14, 6) down to (14, 1.5).
        Assert.Equal(new Vector3(14, 1.5f, 0), line.GetPosition(1));
        Assert.InRange(ball.transform.localScale.x, 0.7f, 1f);
        Assert.Equal(1.5f, Y(ramie.gameObject), 1);
        Host.Run(2.1f);
        // Ramie reaches near its top, 1.85..2.01, after 3.1 s in all. 1.5 s later it has started
        // back down below 1.9.
        Assert.InRange(Y(ramie.gameObject), 1.85f, 2.01f);
        Host.Run(1.5f);
        Assert.True(Y(ramie.gameObject) < 1.9f);
        // The spider rests a second at each end, then heads for the other.
        var rests = new System.Collections.Generic.List<float>();
        for (int i = 0, still = 0; i < 500; i++)
        {
            float y = Y(spider);
            Host.Step();
            // `still` counts consecutive steps with an unchanged height and resets on any move. A
            // rest is recorded once, on reaching 45 such steps, 0.9 s at 0.02 s per step.
            still = Y(spider) == y ? still + 1 : 0;
            if (still == 45) { rests.Add(y); }
        }
        // The first four rests, rounded to 0.1, must alternate between the bottom and the top.
        Assert.Equal(new[] { 1, 1.3f, 1, 1.3f }, rests.Select(y => MathF.Round(y, 1)).Take(4));
    }

    [Fact]
    public void RollerRushesAtThePlayerAndTurnsAtWalls()
    {
        StartLevel();
        GameObject roll = Spawn("Roll", 13, 0.5f);
        Player.Put(10, 0.5f);
        Host.Run(0.3f);
        // With the player 3 units to its left, the roller is in or starting its special move
        // within 0.3 s.
        Assert.True(roll.GetComponent<RollEnemyControl>().isSpecial || roll.GetComponent<RollEnemyControl>().isStartSpecial);
        Host.Run(0.3f);
        Assert.True(X(roll) < 12);
        // The roller is moved to x = -4. One second later its rotation.y is about 1, so it has
        // turned, and x > -5 shows it did not keep going left.
        roll.transform.position = new Vector3(-4, 0.5f, 0);
        Host.Run(1);
        Assert.Equal(1, roll.transform.rotation.y, 3);
        Assert.True(X(roll) > -5);
        // Turned, it rolls right into the player and knocks them right.
        Player.Put(X(roll) + 1.5f, 0.5f);
        // The player is placed 1.5 to the roller's right. The loop steps up to 50 times, stopping
        // at the first heart lost.
        for (int i = 0; i < 50 && Game.Get<GameController>().Blood == 3; i++)
        {
            Host.Step();
        }
        Assert.Equal(2, Game.Get<GameController>().Blood);
        Assert.True(Player.Control.GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void FlowerFacesThePlayerAndAmazingMonsterRunsInWhenTriggered()
    {
        StartLevel();
        GameObject flower = Spawn("Flower", 5, 0.5f);
        Host.Step();
        // rotation.y is 0 at first. With the player at x = 8, right of the flower at 5, it becomes
        // about 1.
        Assert.Equal(0, flower.transform.rotation.y);
        Player.Put(8, 0.5f);
        Host.Step();
        Assert.Equal(1, flower.transform.rotation.y, 3);

        var amazing = new GameObject("Amazing");
        amazing.AddComponent<BoxCollider2D>().isTrigger = true;
        amazing.AddComponent<AmazingMonster>();
        amazing.transform.position = new Vector3(30, 4, 0);
        // The monster starts inactive at (30, 4). The 1 × 4 trigger at (12, 1) spans x 11.5..12.5
        // and y -1..3, so the player at (12, 0.5) is inside it.
        amazing.SetActive(false);
        var area = new GameObject("AmazingArea");
        area.AddComponent<BoxCollider2D>().size = new Vector2(1, 4);
        area.GetComponent<BoxCollider2D>().isTrigger = true;
        area.AddComponent<ActiveAmazingMonster>().amazingMonster = amazing;
        area.transform.position = new Vector3(12, 1, 0);
        Player.Put(12, 0.5f);
        Host.Run(0.2f);
        Assert.True(amazing.activeInHierarchy);
        // Within 0.2 s the monster is active and has moved left of 29.
        Assert.True(X(amazing) < 29);
    }

    [Fact]
    public void SawAndAxeHurtUnlessUndying()
    {
        StartLevel();
        var saw = new GameObject("Saw");
        saw.AddComponent<CircleCollider2D>().isTrigger = true;
        saw.AddComponent<SawController>();
        saw.transform.position = new Vector3(3, 0.5f, 0);
        Host.Run(0.1f);
        // 0.1 s after spawning, the saw's rotation.z is no longer 0.
        Assert.NotEqual(0, saw.transform.rotation.z);
        Player.Put(3, 0.5f);
        Host.Run(0.1f);
        Assert.Equal(2, Game.Get<GameController>().Blood);

        StartLevel();
        var axe = new GameObject("Axe");
        axe.AddComponent<BoxCollider2D>().isTrigger = true;
        AxeController control = axe.AddComponent<AxeController>();
        control.fixedPoint = new GameObject("Pivot").transform;
        control.fixedPoint.position = new Vector3(4, 4, 0);
        control.posLine = control.fixedPoint.gameObject;
        // The axe hangs from the pivot at (4, 4); posLine is the pivot's own object.
        axe.transform.position = new Vector3(3, 0.5f + 0.0f, 0);
        Host.Step();
        // The axe sits at (-1, -3.5) from the pivot, about 15.9° from straight down. eulerAngles.z
        // therefore reads about 344.1, and subtracting 360 matches the negative expected angle.
        Assert.Equal(-Vector3.Angle(new Vector3(-1, -3.5f, 0), -Vector3.up), axe.transform.eulerAngles.z - 360, 1);
        Player.Control.HasItem("ItemUnDying");
        Player.Put(3, 0.5f);
        Host.Run(0.1f);
        // With ItemUnDying, touching the axe keeps all 3 hearts.
        Assert.Equal(3, Game.Get<GameController>().Blood);
    }
}
