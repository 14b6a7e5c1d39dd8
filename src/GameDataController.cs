/*
 * Keeps the player's bullets, coins, kill count and star records, saves them in PlayerPrefs and
 * shows coins and bullets on two Text labels. Start loads the saved values. Each coin or bullet
 * change goes through UpdateData, which refreshes both labels and writes both values back.
 * SaveStar turns the level's star tally from AddStarInLevel into per-level records and per-world
 * and lifetime totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDataController : MonoBehaviour
{
    private static GameDataController instance;
    static public GameDataController Instance
    {
        get
        {
            // Creates a bare instance on demand; Start later points instance at the scene object.
            if (instance == null)
            {
                GameObject go = new GameObject("Game Data");
                instance = go.AddComponent<GameDataController>();
            }
            return instance;
        }
    }

    private int bullet;
    private int coin;
    private int starsInLevel;

    private int totalStars;

    private int world;

    private int coinAchievement;
    private int enemyKilled;

    public int _Bullet
    {
        get => bullet;
    }
    public int _Coin
    {
        get => coin;
    }

    public int _StarInLevel
    {
        get => starsInLevel;
    }

    public Text txtBullet;
    public Text txtCoin;
    void Start()
    {
        instance = this;

        bullet = PlayerPrefs.GetInt("Bullet", 0);
        coin = PlayerPrefs.GetInt("Coin",0);
        coinAchievement = PlayerPrefs.GetInt("CoinAchievement", 0);
        enemyKilled = PlayerPrefs.GetInt("EnemyKilled", 0);

        txtCoin.text = "" + coin;
        txtBullet.text = "" + bullet;

    }

    void Update()
    {
        
    }

    void UpdateData()
    {
        txtCoin.text = "" + coin;
        txtBullet.text = "" + bullet;

        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.SetInt("Bullet", bullet);
    }

    public void AddEnemyKill()
    {
        // Rereads the saved count before incrementing, so the stored value, not the field, is what
        // gets increased.
        enemyKilled = PlayerPrefs.GetInt("EnemyKilled",0);
        enemyKilled++;
        PlayerPrefs.SetInt("EnemyKilled", enemyKilled);
    }

    public void AddCoin(int coinAdd)
    {
        coin += coinAdd;
        // coinAchievement only accumulates gains; SubCoin leaves it unchanged.
        coinAchievement += coinAdd;
        PlayerPrefs.SetInt("CoinAchievement", coinAchievement);
        UpdateData();
    }
    public void SubCoin(int coinSub)
    {
        coin -= coinSub;
        UpdateData();
    }

    public void AddBullet(int bulletAdd)
    {
        bullet += bulletAdd;
        UpdateData();
    }

    public void SubBullet(int bulletSub)
    {
        bullet -= bulletSub;
        UpdateData();
    }

    public void AddStarInLevel(int starAdd)
    {
        starsInLevel += starAdd;
    }

    public void SaveStar(int currentLevel)
    {
        int oldStars = PlayerPrefs.GetInt("StarLevel" + currentLevel, 0);

        world = PlayerPrefs.GetInt("World", 1);

        totalStars = PlayerPrefs.GetInt("TotalStars" + world, 0);


        int totalStarsAchievement = PlayerPrefs.GetInt("StarsAchievement", 0);

        // Only an improvement is recorded, and only the difference is added: with 1 old star and 3
        // new stars it stores 3 and adds 2 to the world and lifetime totals.
        if (starsInLevel > oldStars)
        {
            PlayerPrefs.SetInt("StarLevel" + currentLevel, starsInLevel);

            totalStars +=(starsInLevel-oldStars);

            totalStarsAchievement+= (starsInLevel - oldStars);

            PlayerPrefs.SetInt("TotalStars" + world, totalStars);

            PlayerPrefs.SetInt("StarsAchievement", totalStarsAchievement);
        }
    }
}
