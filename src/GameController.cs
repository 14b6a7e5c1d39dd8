/*
 * Runs one level's session: lives, death and continue, pause, the win screen with its star reveal,
 * and scene changes through LoadingScreen. Start binds the singleton to this scene object, sets
 * three lives and reads the current level and world from PlayerPrefs. Damage flows from
 * PlayerBleed through UpdateBlood to player.Die. A Player- or Bleed-tagged body hitting this
 * object's collider, or any GameOver call, shows either a timed continue offer, once a checkpoint
 * is unlocked, or the game-over menu. Continuing costs 100 coins through GameDataController, and
 * RespawnPlayerCo returns the player to currentCheckpoint with full lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    private static GameController instance;
    static public GameController Instance
    {
        get
        {
            // Creates a bare GameController on demand if none exists yet; Start later points
            // instance at the scene's configured object.
            if (instance == null)
            {
                GameObject go = new GameObject("GameController");
                instance = go.AddComponent<GameController>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Read from PlayerPrefs; positive for normal levels and -1 to -5 for boss levels, as Replay
    /// and NextLevel treat it.
    /// </summary>
    private int currentLevel;
    private string world;
    public ParticleSystem bulletGun;
    public ParticleSystem coinSelected;
    public ParticleSystem starwin1;
    public ParticleSystem starwin2;
    public ParticleSystem heartCollected;
    PlayerController player;
    public GameObject currentCheckpoint;
    public int Blood
    {
        get => blood;
        set => blood = value;
    }

    //mauman
    public GameObject blood1;
    public GameObject blood2;
    public GameObject blood3;

    //sao
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public GameObject buttonsWin;
    public GameObject buttonContinue;
    public GameObject pauseMenu;
    public GameObject gameOverMenu;
    public GameObject winGameMenu;
    public GameObject continueMenu;

    public GameObject ramie;

    public Text levelInWingame;
    public Text levelInGameOver;
    public Text continueTime;
    /// <summary>
    /// Seconds left on the continue countdown shown in continueTime; ContinueCo counts it down and
    /// puts it back to 5.
    /// </summary>
    private int timeContinue = 5;
    /// <summary>
    /// Counts the GameOver calls that started ContinueCo, so only the first one starts the
    /// countdown.
    /// </summary>
    private int turn;

    private int blood;

    private int turnAds;
    public bool isGameOver;

    /// <summary>
    /// Set by CheckPointUnlock and cleared by GameOverCo; decides whether GameOver offers a
    /// continue.
    /// </summary>
    private bool isCheckPoint;
    /// <summary>
    /// True while the continue offer is open; ContinueCo only counts down while it is set.
    /// </summary>
    private bool isContinue;
    private LoadingScreen loadingScreen;
    void Start()
    {
        // Time.timeScale carries over between scenes, so this undoes a 0 left by Pause.
        Time.timeScale = 1;

        // Replaces any bare instance the Instance getter may have created before this Start ran.
        instance = this;

        blood = 3;

        player = FindObjectOfType<PlayerController>();

        AudioController.Instance.MusicPlay((int) AudioController.Musics.Normal);

        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        world = ("World " + PlayerPrefs.GetInt("World", 1));

        Debug.Log(world);

        loadingScreen = FindObjectOfType<LoadingScreen>();

        FindObjectOfType<EasyAds>().HideBanner();
    }

    public void SetLevelName(Text levelText)
    {
        world = ("World " + PlayerPrefs.GetInt("World", 1));

        // Negative levels are bosses, so -2 shows BOSS, while level 7 with World 2 saved shows
        // World 2-7.
        if (currentLevel < 0)
        {
            levelText.text = "BOSS";
        }
        else
        {
            levelText.text = world + "-" + currentLevel;
        }
    }

    public void PlayerBleed()
    {
        // Example: at 1 life this drops blood to 0, hides all three heart icons and calls
        // player.Die.
        blood--;
        UpdateBlood();
        if (blood < 1)
        {
            player.Die();
        }
    }
    IEnumerator ResetCo()
    {
        yield return new WaitForSeconds(1f);
        Reset();
    }

    public void AddBlood(Transform tf)
    {
        // Lives cap at 3, but the heart particle plays even when lives are already full.
        if(blood < 3)
        {
            blood++;
            UpdateBlood();
        }

        heartCollected.transform.position = tf.position;
        heartCollected.Play();
        
    }
    /// <summary>
    /// Shows one icon per remaining life: blood 2 activates blood1 and blood2 and hides blood3.
    /// </summary>
    public void UpdateBlood()
    {
        if (blood >= 1)
        {
            blood1.SetActive(true);
        }else
        {
            blood1.SetActive(false);
        }
        if (blood >= 2)
        {
            blood2.SetActive(true);
        }
        else
        {
            blood2.SetActive(false);
        }
        if (blood >= 3)
        {
            blood3.SetActive(true);
        }
        else
        {
            blood3.SetActive(false);
        }
    }

    public void ResetToCheckPoint()
    {
        player.transform.position = currentCheckpoint.transform.position;
    }

    public void Reset()
    {
        Time.timeScale = 1;
        loadingScreen.LoadLevel("level" + currentLevel);
    }

    public void RespawnPlayer()
    {
        StartCoroutine(RespawnPlayerCo());
    }

    IEnumerator RespawnPlayerCo()
    {
        timeContinue = 5;
        continueMenu.SetActive(false);

        // Turns back into a solid collider the trigger that OnCollisionEnter2D set on this object.
        GetComponent<BoxCollider2D>().isTrigger = false;
        yield return new WaitForSeconds(1f);

        isGameOver = false;

        blood = 3;
        UpdateBlood();

        isContinue = false;

        continueTime.text = "" + timeContinue;

        StopCoroutine(ContinueCo());

        player.transform.position = currentCheckpoint.transform.position;
        player.PlayerRespawn();
        // The optional ramie object is placed one unit to the left of the checkpoint.
        if (ramie)
        {
            ramie.transform.position = currentCheckpoint.transform.position - new Vector3(1f, 0, 0);
        }
    }

    public void UseCoin()
    {
        // Needs 100 saved coins, the same threshold GameOver uses to dim the continue button.
        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            Debug.Log("ok");
            // SubCoin also writes the new coin total back to PlayerPrefs.
            GameDataController.Instance.SubCoin(100);
            RespawnPlayer();
        }
    }
    public void WatchVideo()
    {
        Debug.Log("j");
    }
    public void BulletGun(Transform tf)
    {
        bulletGun.transform.position = tf.position;
        bulletGun.Play();
    }
    public void CoinSelectedParticle(Transform tf)
    {
        var coin = Instantiate(coinSelected);
        coin.transform.position = tf.position;
        coin.Play();
        Destroy(coin.gameObject, 1f);
    }

    public void CheckPointUnlock()
    {
        isCheckPoint = true;
        AudioController.Instance.CheckPointUnlock();
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Bleed"))
        {
            // Knocks the body upward and makes this collider a trigger so the body passes through;
            // the isGameOver flag lets only the first hit call GameOver.
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 500));
            GetComponent<BoxCollider2D>().isTrigger = true;
            if (!isGameOver)
            {
                isGameOver = true;
                GameOver();
            }
        }
    }

    public void Pause()
    {
        FindObjectOfType<EasyAds>().ShowInterstitialAd();
        // Freezes physics and scaled-time waits until Resume or a scene change sets timeScale back
        // to 1.
        Time.timeScale = 0;
        AudioController.Instance.ButtonClick();
        pauseMenu.SetActive(true);
        StartCoroutine(ScaleObject(pauseMenu));

    }

    public void Resume()
    {
        AudioController.Instance.ButtonClick();
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    void CheckAds()
    {
    }
    public void Replay()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Bullet", 3);
        CheckAds();
        AudioController.Instance.ButtonClick();
        // Positive levels load level plus the number, and -1 to -5 load levelBoss1 to levelBoss5;
        // any other value loads nothing, but the menus below are still hidden.
        if (currentLevel > 0)
        {

            loadingScreen.LoadLevel("level" + currentLevel);
        }
        else
        {
            switch (currentLevel)
            {
                case -1:
                    loadingScreen.LoadLevel("levelBoss1");
                    break;
                case -2:
                    loadingScreen.LoadLevel("levelBoss2");
                    break;
                case -3:
                    loadingScreen.LoadLevel("levelBoss3");
                    break; 
                case -4:
                    loadingScreen.LoadLevel("levelBoss4");
                    break; 
                case -5:
                    loadingScreen.LoadLevel("levelBoss5");
                    break;
                default:
                    break;
            }
        }


        buttonsWin.SetActive(false);
        gameOverMenu.SetActive(false);
        winGameMenu.SetActive(false);



    }
    public void GameOver()
    {
        isGameOver = true;
        // Vibrates only on the first death call, because IsDead is set just below and later calls
        // skip it.
        if (!player.IsDead)
        {
            Handheld.Vibrate();
        }
        SetLevelName(levelInGameOver);

        player.IsDead = true;
        player.GetComponent<Animator>().SetBool("isBleed", true);
        // With a checkpoint unlocked the player gets a continue offer; otherwise the game-over
        // menu follows after 0.5 seconds.
        if (isCheckPoint)
        {
            isContinue = true;
            continueMenu.SetActive(true);
            if (PlayerPrefs.GetInt("Coin") < 100)
            {
                // Dims the continue button to 30% opacity when fewer than 100 coins are saved.
                buttonContinue.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
            }else
            {
                buttonContinue.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }

            if (turn == 0)
            {
                turn++;
                StartCoroutine(ContinueCo());
            }
        }
        else
        {
            StartCoroutine(GameOverCo());
        }
    }

    IEnumerator ContinueCo()
    {
        continueTime.text = "" + timeContinue;
        // Ticks once a second while isContinue is set; reaching 0 or losing the checkpoint ends
        // the offer and leads to the game-over menu.
        while (timeContinue > 0)
        {
            yield return new WaitForSeconds(1);
            if (isContinue)
            {
                timeContinue--;
                continueTime.text = "" + timeContinue;
                if (timeContinue == 0 || !isCheckPoint)
                {
                    timeContinue = 5;
                    break;
                }
            }
        }
        continueMenu.SetActive(false);
        yield return new WaitForSeconds(1);
        StartCoroutine(GameOverCo());

    }
    public void WinGame()
    {
        player.tag = "Bleed";

        // Zeroing velocity and making the body kinematic stop physics from moving the player on
        // the win screen.
        player.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        player.GetComponent<Rigidbody2D>().isKinematic = true;
        if (currentLevel < 0)
        {
            levelInWingame.text = "COMPLETED";
        }else
        levelInWingame.text = world + "-" + currentLevel;
        AudioController.Instance.WinGame();

        // SaveStar stores the star count only when it beats this level's previous record.
        GameDataController.Instance.SaveStar(currentLevel);

        // Marks the following level as unlocked; for example, winning level 4 stores 1 under
        // Level5.
        PlayerPrefs.SetInt("Level" + (currentLevel + 1), 1);

        winGameMenu.SetActive(true);

        ShowStar(GameDataController.Instance._StarInLevel);


    }


    /// <summary>
    /// Clearing isCheckPoint sends any later GameOver in this scene straight to the game-over menu.
    /// </summary>
    IEnumerator GameOverCo()
    {
        isCheckPoint = false;
        yield return new WaitForSeconds(0.5f);
        AudioController.Instance.PlayerDie();
        gameOverMenu.SetActive(true);
        FindObjectOfType<EasyAds>().ShowInterstitialAd();
    }

    public void BackToMap()
    {
        Time.timeScale = 1;
        CheckAds();
        AudioController.Instance.ButtonClick();
        AudioController.Instance.MusicPlay(13);
        buttonsWin.SetActive(false);
        gameOverMenu.SetActive(false);
        winGameMenu.SetActive(false);
        loadingScreen.LoadLevel("LevelManager");
    }

    public void NextLevel()
    {
        AudioController.Instance.ButtonClick();
        CheckAds();
        buttonsWin.SetActive(false);
        winGameMenu.SetActive(false);
        PlayerPrefs.SetInt("CurrentLevel", currentLevel+1);
        // Every 15th level leads to a boss: finishing level 15 loads LevelBoss1 and stores
        // CurrentLevel -1, while finishing level 7 loads level8.
        if (currentLevel%15 != 0)
        {
            loadingScreen.LoadLevel("level" + (currentLevel + 1));
        }else
        {
            loadingScreen.LoadLevel("LevelBoss" + currentLevel/15);
            // Overwrites the CurrentLevel written above with the negative boss number.
            PlayerPrefs.SetInt("CurrentLevel", -(currentLevel / 15));
        }
        PlayerPrefs.SetInt("Bullet", 3);
        Time.timeScale = 1;
    }

    public void ShowStar(int stars)
    {
        // A count outside 1 to 3, such as 0, shows the win buttons and the ad at once, without a
        // star animation.
        if (stars == 1)
        {
            OneStar();
        }
        else if (stars == 2)
        {
            TwoStars();
        }
        else if (stars == 3)
        {
            ThreeStars();
        }
        else
        {
            buttonsWin.SetActive(true);
            FindObjectOfType<EasyAds>().ShowInterstitialAd();
        }
    }

    private void PlayStarParticle(Transform tf)
    {
        starwin1.transform.position = tf.position;
        starwin2.transform.position = tf.position;
        starwin1.Play();
        starwin2.Play();
    }
    private void OneStar()
    {
        StartCoroutine(OneStarCo());
    }

    IEnumerator OneStarCo()
    {
        yield return new WaitForSeconds(0.7f);
        star1.SetActive(true);
        StartCoroutine(ScaleObject(star1));
        PlayStarParticle(star1.transform);
        buttonsWin.SetActive(true);
        FindObjectOfType<EasyAds>().ShowInterstitialAd();
    }
    private void TwoStars()
    {
        StartCoroutine(TwoStarCo());
    }


    IEnumerator TwoStarCo()
    {
        yield return new WaitForSeconds(0.7f);
        star1.SetActive(true);
        StartCoroutine(ScaleObject(star1));
        PlayStarParticle(star1.transform);
        yield return new WaitForSeconds(0.7f);
        star2.SetActive(true);
        StartCoroutine(ScaleObject(star2));
        PlayStarParticle(star2.transform);
        buttonsWin.SetActive(true);
        FindObjectOfType<EasyAds>().ShowInterstitialAd();
    }
    private void ThreeStars()
    {
        StartCoroutine(ThreeStarCo());
    }


    IEnumerator ThreeStarCo()
    {
        // Stars appear 0.7 seconds apart, each with a pop scale and particles, and the win buttons
        // appear only after the last star.
        yield return new WaitForSeconds(0.7f);
        star1.SetActive(true);
        PlayStarParticle(star1.transform);
        StartCoroutine(ScaleObject(star1));
        yield return new WaitForSeconds(0.7f);
        star2.SetActive(true);
        StartCoroutine(ScaleObject(star2));
        PlayStarParticle(star2.transform);
        yield return new WaitForSeconds(0.7f);
        star3.SetActive(true);
        StartCoroutine(ScaleObject(star3));
        PlayStarParticle(star3.transform);
        buttonsWin.SetActive(true);
        FindObjectOfType<EasyAds>().ShowInterstitialAd();
    }


    /// <summary>
    /// Grows the object by 0.1 on each axis for five steps, then shrinks it by the same amount and
    /// ends at its starting scale; each tiny wait lasts at least one frame.
    /// </summary>
    IEnumerator ScaleObject(GameObject obj)
    {
        var originScale = obj.transform.localScale;
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.0001f);
            obj.transform.localScale = originScale + new Vector3(0.1f, 0.1f, 0.1f);
            originScale = obj.transform.localScale;
        }

        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.0001f);
            obj.transform.localScale = originScale + new Vector3(-0.1f, -0.1f, -0.1f);
            originScale = obj.transform.localScale;
        }

    }
}
