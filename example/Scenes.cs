// The host's scenes, built in code as the Unity editor's scene files would hold them: each object
// that the game's scripts look up or are given, wired as the inspector would wire it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder starts with Common, then adds its own objects and fills the scripts' public fields
/// directly. Any field a script reads must therefore be set here before the scene runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks are built from these as 1 &lt;&lt; layer, so ground gives 256 and player gives 512.
    /// </summary>
    public const int GroundLayer = 8;
    public const int PlayerLayer = 9;

    /// <summary>
    /// One AudioClip is made per name, in this order, so each name's position is its index in
    /// AudioController.listAudioClip. The entries at 15 and 16 are named after their index.
    /// </summary>
    static readonly string[] clipNames =
    {
        "music normal 1", "music normal 2", "jump", "fire", "enemy killed", "die", "bleed", "coin", "bullet",
        "star", "brick break", "question break", "checkpoint", "music map", "click", "spare 15", "spare 16", "win",
    };

    // The on-screen arrows: pressed and released as a touch would (an EventTrigger in Unity).
    public static readonly Dictionary<string, (Action down, Action up)> Touch = new Dictionary<string, (Action, Action)>();

    // Scene names match without case, as in Unity.
    public static Action For(string name)
    {
        string n = name.ToLowerInvariant();
        if (n == "home")
        {
            return Home;
        }
        if (n == "levelmanager")
        {
            return Map;
        }
        // Boss names are tested first and must end in 1 to 3. "LevelBoss2" leaves "2" after the
        // first nine letters and builds Boss(2). "LevelBoss4" fails the range and then the level
        // test too, since "boss4" is not a number, so it gives null.
        if (n.StartsWith("levelboss") && int.TryParse(n.Substring(9), out int boss) && boss >= 1 && boss <= 3)
        {
            return () => Boss(boss);
        }
        // Any number from 1 upward builds the same layout, because Level takes no number.
        // "Level07" parses to 7, while "Level0" gives null.
        if (n.StartsWith("level") && int.TryParse(n.Substring(5), out int level) && level >= 1)
        {
            return Level;
        }
        return null;
    }

    /// <summary>
    /// The position is set after parenting, so x and y are relative to the parent when one is given
    /// and are world coordinates otherwise.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The Image is what makes Program.PrintScreen list the object by name; the sprite only carries
    /// that name.
    /// </summary>
    static GameObject Picture(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Image>().sprite = new Sprite { name = name };
        return go;
    }

    /// <summary>
    /// A Text component makes PrintScreen print the object as "name: text", so labels show their
    /// current text.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null onClick leaves the button with no listener. This is the case for the level buttons
    /// and for the Left and Right arrows, which Program.Hold drives through Touch instead.
    /// </summary>
    static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Picture(name, parent);
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static void Common()
    {
        // Cleared first so that arrows registered by the previous level don't outlive it. Only
        // level scenes fill it again.
        Touch.Clear();
        AudioController audio = Make("AudioController").AddComponent<AudioController>();
        audio.music = Make("Music", audio.transform).AddComponent<AudioSource>();
        audio.sound = Make("Sound", audio.transform).AddComponent<AudioSource>();
        audio.listAudioClip = clipNames.Select(clip => new AudioClip(clip)).ToArray();
        Make("EasyAds").AddComponent<EasyAds>();
        LoadingScreen loading = Make("LoadingScreen").AddComponent<LoadingScreen>();
        loading.loadingScreen = Picture("Loading", loading.transform);
        loading.loadingText = Label("LoadingText", loading.loadingScreen.transform);
        // Hidden only after its label is attached, so the loading picture starts hidden while the
        // LoadingScreen object itself stays active.
        loading.loadingScreen.SetActive(false);
    }

    static void Home()
    {
        Common();
        HomeControl home = Make("HomeControl").AddComponent<HomeControl>();
        Button("Play", null, home.PlayGame);
        Button("Rate", null, home.RateGame);
    }

    static void Map()
    {
        Common();
        LevelManager map = Make("LevelManager").AddComponent<LevelManager>();
        map.levelWorld = Label("World", null);
        map.totalStar = Label("Stars", null);
        map.coinText = Label("Coins", null);
        map.levelList = new List<LevelManager.Level>();
        // Three worlds of 15 levels give the 45 button slots.
        map.buttonLevelList = new GameObject[45];
        map.listWorldObjs = new GameObject[3];
        for (int w = 0; w < 3; w++)
        {
            map.listWorldObjs[w] = Make("World" + (w + 1) + " levels");
            for (int i = 1; i <= 15; i++)
            {
                // Levels are numbered across worlds: w = 1 and i = 3 give 18, stored in slot 17
                // and added as the 18th entry of levelList. Both lists therefore share the index n
                // - 1.
                int n = w * 15 + i;
                map.levelList.Add(new LevelManager.Level { levelText = "" + n });
                GameObject go = Button("Level" + n, map.listWorldObjs[w].transform, null);
                go.tag = "LevelButton";
                LevelButton level = go.AddComponent<LevelButton>();
                level.levelText = Label("Level" + n + " label", go.transform);
                level.levelLock = Picture("Level" + n + " lock", go.transform);
                level.levelUnlocked = Picture("Level" + n + " unlocked", go.transform);
                level.levelUnLock = Picture("Level" + n + " open", go.transform);
                level.star1 = Picture("Level" + n + " star1", go.transform);
                level.star2 = Picture("Level" + n + " star2", go.transform);
                level.star3 = Picture("Level" + n + " star3", go.transform);
                map.buttonLevelList[n - 1] = go;
            }
        }
        map.playMenu = Picture("PlayMenu", null);
        Transform menu = map.playMenu.transform;
        map.levelName = Label("LevelName", menu);
        map.starBackground = Hidden(Picture("StarBackground", menu));
        map.star1 = Hidden(Picture("Star1", menu));
        map.star2 = Hidden(Picture("Star2", menu));
        map.star3 = Hidden(Picture("Star3", menu));
        map.boxPrice = Hidden(Picture("BoxPrice", menu));
        map.boxPriceUnlock = Hidden(Picture("BoxPriceUnlock", menu));
        Button("Play", menu, map.LoadLevels);
        Button("Cancel", menu, map.CancelLoadLevel);
        // The play menu is built with its hidden star and price pictures and then hidden as a
        // whole, so its Play and Cancel buttons also start out of view.
        map.playMenu.SetActive(false);
        map.nextButton = Button("Next", null, map.nextWorld);
        map.previousButton = Button("Previous", null, map.previousWorld);
        map.boxImage = new GameObject[3];
        map.boxImageUnlocked = new GameObject[3];
        // Index i wires button Boss(i+1) to the matching PlayBoss method, and gives it its locked
        // and unlocked pictures as children.
        UnityAction[] bosses = { map.PlayBoss1, map.PlayBoss2, map.PlayBoss3 };
        for (int i = 0; i < 3; i++)
        {
            Transform boss = Button("Boss" + (i + 1), null, bosses[i]).transform;
            map.boxImage[i] = Picture("Boss" + (i + 1) + " locked", boss);
            map.boxImageUnlocked[i] = Picture("Boss" + (i + 1) + " unlocked", boss);
        }
        Button("Home", null, map.BackHome);
        Button("Invite", null, map.InviteFriend);

        ShopManager shop = Make("ShopManager").AddComponent<ShopManager>();
        shop.shopMenu = Picture("ShopMenu", null);
        shop.coinText = Label("ShopCoins", shop.shopMenu.transform);
        shop.listPriceText = new[] { Label("Price1", shop.shopMenu.transform), Label("Price2", shop.shopMenu.transform), Label("Price3", shop.shopMenu.transform) };
        Button("Close", shop.shopMenu.transform, shop.CancelClick);
        Button("Rate", shop.shopMenu.transform, shop.RateGame);
        shop.shopMenu.SetActive(false);
        Button("Shop", null, shop.ShopClick);
        Make("MapAd").AddComponent<MapAd>();
    }

    /// <summary>
    /// Every numbered level gets this one layout plus a Target checkpoint at x 38, beyond the
    /// Checkpoint at 19. Boss arenas skip Target.
    /// </summary>
    static void Level()
    {
        LevelCommon(true);
        Checkpoint("Target", 38);
    }

    // The part that every level and boss level shares; only numbered levels have a next level.
    static void LevelCommon(bool hasNext)
    {
        Common();
        // The solid 80 by 2 box at (17, -6), tagged "Game Over", spans x -23 to 57 and y -7 to -5.
        // That places it under both ground strips and the gap between them.
        GameController game = Make("GameController", null, 17, -6).AddComponent<GameController>();
        game.tag = "Game Over";
        Box(game.gameObject, 80, 2, false);
        // The player starts at (0, 1) with radius 0.5, so its bottom is half a unit above the
        // ground's top at y 0 and gravity (scale 3) drops it onto the ground.
        GameObject player = Make("Player", null, 0, 1);
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<CircleCollider2D>().radius = 0.5f;
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        PlayerController control = player.AddComponent<PlayerController>();
        // Only layer 8 counts as ground: the ground strips, the walls, the question blocks and the
        // brick.
        control.whatIsGround = 1 << GroundLayer;
        // Both checks sit at the circle's bottom, one at its centre and one 0.3 to the right, each
        // with radius 0.1.
        control.groundCheck = Make("GroundCheck", player.transform, 0, -0.5f).transform;
        control.groundCheck2 = Make("GroundCheck2", player.transform, 0.3f, -0.5f).transform;
        control.groundCheckRadius = 0.1f;
        control.movingPlatform = Make("DustParticle").AddComponent<ParticleSystem>();
        control.bloodParticle = Make("BloodParticle").AddComponent<ParticleSystem>();
        control.magnetAnim = Hidden(Make("Magnet", player.transform));
        // Boot is a root object, not a child of Player; BootStateControl is handed the player
        // through target.
        control.bootStateAnim = Make("Boot", null, 0, 1);
        control.bootStateAnim.AddComponent<SpriteRenderer>();
        control.bootStateAnim.AddComponent<Animator>();
        control.bootStateAnim.AddComponent<BootStateControl>().target = player;

        GameObject camera = Make("Main Camera", null, 0, 1);
        // The stubbed Camera.main searches for this tag, so without it Camera.main is null.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.maxX = 30;
        // HUD objects are children of the camera, so their positions are relative to it, such as
        // the hearts at -8 to -6 across and 5 up.
        Transform hud = camera.transform;
        GameDataController data = Make("GameData").AddComponent<GameDataController>();
        data.txtCoin = Label("Coins", hud);
        data.txtBullet = Label("Bullets", hud);
        Picture("Coin icon", hud, -7, 4);
        Picture("Bullet icon", hud, -7, 3);
        game.blood1 = Picture("Heart1", hud, -8, 5);
        game.blood2 = Picture("Heart2", hud, -7, 5);
        game.blood3 = Picture("Heart3", hud, -6, 5);
        game.bulletGun = Make("BulletGun").AddComponent<ParticleSystem>();
        game.coinSelected = Make("CoinParticle").AddComponent<ParticleSystem>();
        game.starwin1 = Make("StarParticle1").AddComponent<ParticleSystem>();
        game.starwin2 = Make("StarParticle2").AddComponent<ParticleSystem>();
        game.heartCollected = Make("HeartParticle").AddComponent<ParticleSystem>();

        PauseManager pause = Make("PauseMenu").AddComponent<PauseManager>();
        // The pause menu is PauseManager's own object, so hiding it at the end of this block hides
        // its buttons too.
        game.pauseMenu = pause.gameObject;
        pause.levelText = Label("PauseLevel", pause.transform);
        pause.soundOn = Picture("SoundOn", pause.transform);
        Button("Resume", pause.transform, pause.Resume);
        Button("Replay", pause.transform, pause.Replay);
        Button("Map", pause.transform, pause.BackToMap);
        Button("Sound", pause.transform, pause.ChangeSound);
        game.pauseMenu.SetActive(false);
        game.gameOverMenu = Picture("GameOverMenu", null);
        game.levelInGameOver = Label("GameOverLevel", game.gameOverMenu.transform);
        Button("Replay", game.gameOverMenu.transform, game.Replay);
        Button("Map", game.gameOverMenu.transform, game.BackToMap);
        game.gameOverMenu.SetActive(false);
        game.winGameMenu = Picture("WinMenu", null);
        game.levelInWingame = Label("WinLevel", game.winGameMenu.transform);
        game.star1 = Hidden(Picture("WinStar1", game.winGameMenu.transform));
        game.star2 = Hidden(Picture("WinStar2", game.winGameMenu.transform));
        game.star3 = Hidden(Picture("WinStar3", game.winGameMenu.transform));
        game.buttonsWin = Make("WinButtons", game.winGameMenu.transform);
        // Only numbered levels get Next, so a boss win menu holds just Replay and Map.
        if (hasNext)
        {
            Button("Next", game.buttonsWin.transform, game.NextLevel);
        }
        Button("Replay", game.buttonsWin.transform, game.Replay);
        Button("Map", game.buttonsWin.transform, game.BackToMap);
        game.buttonsWin.SetActive(false);
        game.winGameMenu.SetActive(false);
        game.continueMenu = Picture("ContinueMenu", null);
        game.continueTime = Label("ContinueTime", game.continueMenu.transform);
        game.buttonContinue = Button("Continue", game.continueMenu.transform, game.UseCoin);
        game.continueMenu.SetActive(false);

        // Left and Right have no click listener. Touch maps their names to the controller's down
        // and up methods, which Program.Hold calls around the held time.
        Button("Left", null, null);
        Button("Right", null, null);
        Touch["Left"] = (control.MoveLeftDown, control.MoveLeftUp);
        Touch["Right"] = (control.MoveRightDown, control.MoveRightUp);
        Button("Jump", null, control.Jump);
        Button("Fire", null, control.Fire);
        Button("Pause", null, game.Pause);

        // Made as a prefab and handed to the pooler as poolObject. The trigger box, kinematic body
        // and script are added to the prefab itself.
        GameObject bullet = Host.Prefab(Make("Bullet"));
        bullet.tag = "Bullet";
        Box(bullet, 0.3f, 0.3f, true);
        bullet.AddComponent<Rigidbody2D>().isKinematic = true;
        bullet.AddComponent<BulletController>();
        Make("BulletPooler").AddComponent<ObjectPooler>().poolObject = bullet;

        // The strips span x -6 to 15 and 17 to 41, with their top at y 0. That leaves a two-unit
        // gap from 15 to 17 above the fall box.
        Ground("Ground", 4.5f, 21);
        Ground("Ground", 29, 24);
        // The walls span x -7 to -6 and 41 to 42, closing the strips' outer ends, and run 12 high
        // from y -1 to 11.
        Wall(-6.5f);
        Wall(41.5f);
        Make("ChildQuestions");
        for (int i = 2; i <= 4; i++)
        {
            Coin(Make("Coin", null, i, 0.5f));
        }
        BulletItem(Make("BulletItem", null, 6, 0.5f));
        for (int i = 1; i <= 3; i++)
        {
            // Stars hang at x 7, 8 and 9, y 3. Each has its own hidden HUD icon at -3, -2 or -1
            // across, and all three share the starwin1 particle.
            StarItemController star = Make("Star", null, 6 + i, 3).AddComponent<StarItemController>();
            Box(star.gameObject, 0.5f, 0.5f, true);
            star.starCollected = Hidden(Picture("Star" + i + " got", hud, -4 + i, 5));
            star.starParticle = game.starwin1;
        }
        // Four blocks at y 3 and x 11, 13, 21 and 23 are built alike and differ only in name and
        // position.
        Question("Question", 11);
        Question("DestroyQuestion_Boot", 13);
        Question("DestroyQuestion_Magnet", 21);
        Question("DestroyQuestion_Heart", 23);
        BrickController brick = Make("Brick", null, 25, 3).AddComponent<BrickController>();
        brick.gameObject.layer = GroundLayer;
        Box(brick.gameObject, 1, 1, false);
        brick.brick = Make("BrickSprite", brick.transform);
        // The chained assignment gives all four fragment fields one shared prefab.
        brick.fragment1 = brick.fragment2 = brick.fragment3 = brick.fragment4 = Fragment();
        Mushroom(29, 27, 31);
        Checkpoint("Checkpoint", 19);
        // ItemUnDying at x 34 carries ItemBootController, the same script as the boot and magnet
        // prefabs.
        GameObject undying = Make("ItemUnDying", null, 34, 1);
        Box(undying, 0.5f, 0.5f, true);
        undying.AddComponent<ItemBootController>();
    }

    static void Ground(string name, float x, float width)
    {
        GameObject ground = Make(name, null, x, -0.5f);
        ground.layer = GroundLayer;
        Box(ground, width, 1, false);
    }

    static void Wall(float x)
    {
        GameObject wall = Make("Wall", null, x, 5);
        wall.tag = "wall";
        wall.layer = GroundLayer;
        Box(wall, 1, 12, false);
    }

    static GameObject Coin(GameObject go)
    {
        Box(go, 0.5f, 0.5f, true);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CoinItemController>();
        return go;
    }

    static GameObject BulletItem(GameObject go)
    {
        Box(go, 0.5f, 0.5f, true);
        go.AddComponent<BulletItemControl>();
        return go;
    }

    static GameObject Fragment()
    {
        GameObject fragment = Host.Prefab(Make("Fragment"));
        fragment.AddComponent<Rigidbody2D>().gravityScale = 0;
        return fragment;
    }

    /// <summary>
    /// Each block gets its own set of prefabs, for its fragments and for every item field.
    /// </summary>
    static void Question(string name, float x)
    {
        QuestionController question = Make(name, null, x, 3).AddComponent<QuestionController>();
        question.gameObject.layer = GroundLayer;
        Box(question.gameObject, 1, 1, false);
        question.question = Make("QuestionSprite", question.transform);
        question.fragment1 = question.fragment2 = question.fragment3 = question.fragment4 = Fragment();
        question.coinItem = Coin(Host.Prefab(Make("Coin")));
        question.bulletItem = BulletItem(Host.Prefab(Make("BulletItem")));
        question.bootItem = Host.Prefab(Make("ItemBoot"));
        question.magnetItem = Host.Prefab(Make("ItemMagnet"));
        foreach (GameObject item in new[] { question.bootItem, question.magnetItem })
        {
            Box(item, 0.5f, 0.5f, true);
            item.AddComponent<ItemBootController>();
        }
        question.heartItem = Host.Prefab(Make("Heart"));
        Box(question.heartItem, 0.5f, 0.5f, true);
        question.heartItem.AddComponent<HearItemController>();
    }

    static void Mushroom(float x, float minX, float maxX)
    {
        GameObject go = Make("Mushroom", null, x, 0.5f);
        go.AddComponent<Animator>();
        go.AddComponent<CircleCollider2D>().radius = 0.5f;
        MushroomController mushroom = go.AddComponent<MushroomController>();
        mushroom.minX = minX;
        mushroom.maxX = maxX;
        mushroom.whatisGround = 1 << GroundLayer;
        mushroom.playerLayer = 1 << PlayerLayer;
    }

    /// <summary>
    /// The trigger is 1 by 3, centred at y 1.5, so it covers y 0 to 3. The flag is a separate root
    /// picture at y 0 with 0 to 2.5 as its range.
    /// </summary>
    static void Checkpoint(string name, float x)
    {
        CheckpointControl checkpoint = Make(name, null, x, 1.5f).AddComponent<CheckpointControl>();
        Box(checkpoint.gameObject, 1, 3, true);
        checkpoint.flag = Picture(name + " flag", null, x, 0);
        checkpoint.minY = 0;
        checkpoint.maxY = 2.5f;
    }

    // A boss arena: the level's common part closed by a wall at x 14.5, without Target.
    static void Boss(int number)
    {
        // The full level layout is built first, so the objects beyond the wall remain. The wall at
        // x 14.5 covers 14 to 15 and shuts the arena floor to x -6 to 14.
        LevelCommon(false);
        Wall(14.5f);
        BossLevelManager drops = Make("BossLevelManager").AddComponent<BossLevelManager>();
        // The BulletItem prefab is given a Rigidbody2D. listPoint holds three points at x 2, 5 and
        // 8, all at y 6.
        drops.bullet = BulletItem(Host.Prefab(Make("BulletItem")));
        drops.bullet.AddComponent<Rigidbody2D>();
        drops.listPoint = new[] { Make("Drop1", null, 2, 6).transform, Make("Drop2", null, 5, 6).transform, Make("Drop3", null, 8, 6).transform };
        // One hidden coin box at (10, 4) and one coin prefab are made for every arena and handed
        // to whichever boss script is added.
        GameObject coinBox = Hidden(Picture("CoinBox", null, 10, 4));
        GameObject coin = Coin(Host.Prefab(Make("Coin")));
        GameObject boss = Make("Boss" + number, null, 12, 1);
        boss.AddComponent<Animator>();
        boss.AddComponent<SpriteRenderer>();
        Box(boss, 2, 2, false);
        if (number == 1)
        {
            Boss1 boss1 = boss.AddComponent<Boss1>();
            boss1.listPoint = new[] { Point(10), Point(12), Point(11) };
            boss1.listPoint2 = new[] { Point(12), Point(6) };
            // enemy1 is a mushroom without a Rigidbody2D; enemy2 is a BuleMushroomMonster with
            // one.
            boss1.enemy1 = Enemy<MushroomController>(false);
            boss1.enemy2 = Enemy<BuleMushroomMonster>(true);
            boss1.listEnemys = new[] { Hidden(Make("Held1", boss.transform)), Hidden(Make("Held2", boss.transform)) };
            boss1.coinBox = coinBox;
            boss1.coinItem = coin;
        }
        else if (number == 2)
        {
            Boss2 boss2 = boss.AddComponent<Boss2>();
            boss2.coinBox = coinBox;
            boss2.coinItem = coin;
            Boss2Control control = Make("Boss2Control").AddComponent<Boss2Control>();
            control.boss = boss;
            control.beeHome1 = BeeHome("BeeHome1");
            control.beeHome2 = BeeHome("BeeHome2");
        }
        else
        {
            boss.AddComponent<Rigidbody2D>().gravityScale = 3;
            Boss3 boss3 = boss.AddComponent<Boss3>();
            boss3.enemy = Enemy<BuleMushroomMonster>(true);
            boss3.coinBox = coinBox;
            boss3.coinItem = coin;
        }
    }

    /// <summary>
    /// Every point is a root object named BossPoint at y 1, so the points are told apart only by
    /// position.
    /// </summary>
    static Transform Point(float x) => Make("BossPoint", null, x, 1).transform;

    /// <summary>
    /// The prefab is named after the script type, and body adds a Rigidbody2D.
    /// </summary>
    static GameObject Enemy<T>(bool body) where T : MonoBehaviour
    {
        GameObject enemy = Host.Prefab(Make(typeof(T).Name));
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CircleCollider2D>();
        if (body)
        {
            enemy.AddComponent<Rigidbody2D>();
        }
        T script = enemy.AddComponent<T>();
        // T must declare public float fields minX and maxX; otherwise GetField gives null and the
        // call throws. The values -5 and 13 lie inside the walls at -6 and 14.
        typeof(T).GetField("minX").SetValue(script, -5f);
        typeof(T).GetField("maxX").SetValue(script, 13f);
        if (script is MushroomController mushroom)
        {
            mushroom.whatisGround = 1 << GroundLayer;
            mushroom.playerLayer = 1 << PlayerLayer;
        }
        return enemy;
    }

    // A bee home that Boss2Control drops; it bursts into bees when it lands on the "wall" floor.
    static GameObject BeeHome(string name)
    {
        // Starts hidden at (0, 14.5), above the arena.
        GameObject home = Hidden(Make(name, null, 0, 14.5f));
        Box(home, 1, 1, false);
        home.AddComponent<Rigidbody2D>();
        home.AddComponent<SpriteRenderer>();
        BeeHomeControl control = home.AddComponent<BeeHomeControl>();
        control.isInBoss = true;
        control.beeMonster = Host.Prefab(Make("Bee"));
        Box(control.beeMonster, 0.8f, 0.8f, true);
        control.beeMonster.AddComponent<BeeMonsterControl>().playerLayer = 1 << PlayerLayer;
        // Every active Ground is retagged wall each time a bee home is built. This happens only in
        // the Boss 2 arena, after LevelCommon has made both strips.
        foreach (GameObject ground in Host.ActiveObjects.Where(o => o.name == "Ground"))
        {
            ground.tag = "wall";
        }
        return home;
    }
}
