/*
 * Runs the level select screen from PlayerPrefs. Start marks level 1 unlocked, sets bullets to 3
 * and restores the saved world, its star total and the coin count. It then fills each level
 * button's lock state, stars and click handler. Clicking a level or boss opens the play menu with
 * a short scale pop and stores levelLoad, which LoadLevels turns into a scene name and a
 * CurrentLevel value. previousWorld and nextWorld move between worlds 1 and 3 and save the choice
 * under World.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

    [System.Serializable]
    //Level object
    public class Level {
        public string levelText;
        public int unlock;
        public bool isInteracthable;
    }

    public Text totalStar;
    public Text levelName;
    public Text levelWorld;
    public Text coinText;
    public List<Level> levelList;
    public GameObject[] buttonLevelList;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject starBackground;
    public GameObject boxPrice;
    public GameObject boxPriceUnlock;
    public GameObject playMenu;
    public GameObject nextButton;
    public GameObject previousButton;
    public GameObject[] boxImage;
    public GameObject[] boxImageUnlocked;
    public GameObject levelLock;
    public GameObject[] listWorldObjs;

    private string levelLoad;
    private int world;
    /// <summary>
    /// Indexed by world number, so entry 0 is never shown and world 1 maps to World 1.
    /// </summary>
    private string[] listWorld = { string.Empty, "World 1", "World 2", "World 3", "World 4", "World 5" };

    // Use this for initialization

    void Start () {
        // Written before FillList reads the Level keys, so the level labelled 1 shows as unlocked
        // even on a fresh install.
        PlayerPrefs.SetInt("Level1", 1);
        PlayerPrefs.SetInt("Bullet", 3);

        world = PlayerPrefs.GetInt("World", 1);
        updateButton(world);
        totalStar.text = string.Empty + PlayerPrefs.GetInt("TotalStars" + world) +"/45";
        LoadCoin();
        FillList();
        AudioController.Instance.MusicPlay((int) AudioController.Musics.Normal);
    }

    public void InviteFriend() {
        PlayerPrefs.SetInt("InviteAds", 1);
    }

    public void LoadCoin() {
        coinText.text = string.Empty + PlayerPrefs.GetInt("Coin", 0);
    }

    public void FillList() {
        // The three boss reward images switch between locked and unlocked art according to the
        // Boss1 to Boss3 keys. A missing key reads as 0, which counts as locked.
        for (int i = 0; i < 3; i++) {
            if (PlayerPrefs.GetInt("Boss" + (i + 1)) == 1) {
                boxImageUnlocked[i].SetActive(true);
                boxImage[i].SetActive(false);
            }else {
                boxImageUnlocked[i].SetActive(false);
                boxImage[i].SetActive(true);
            }
        }
        // Buttons and levelList entries are paired by index, so levelList needs at least as many
        // entries as there are buttons.
        for (int i = 0; i < buttonLevelList.Length; i++) {
            LevelButton btn = buttonLevelList[i].GetComponent<LevelButton>();
            btn.levelText.text = string.Empty + levelList[i].levelText; 
            // A saved value of 1 also unlocks the in-memory entry. Otherwise the serialized unlock
            // and isInteracthable values stand, so a level can be opened from the inspector.
            if (PlayerPrefs.GetInt("Level" + levelList[i].levelText) == 1) {
                btn.levelLock.SetActive(false);
                btn.levelUnlocked.SetActive(true);
                levelList[i].unlock = 1;
                levelList[i].isInteracthable = true;
            } else {
                btn.levelLock.SetActive(true);
                btn.levelUnlocked.SetActive(false);
            }
            btn.unLock = levelList[i].unlock;
            btn.GetComponent<Button>().interactable = levelList[i].isInteracthable;
            if (btn.unLock == 1) {
                btn.levelUnLock.SetActive(true);
            } else {
                btn.levelUnLock.SetActive(false);
            }
            // btn is declared inside the loop, so each listener captures its own button and passes
            // that button's label when clicked.
            buttonLevelList[i].GetComponent<Button>().onClick.AddListener(() => LevelClick(btn.levelText.text));
            //Star
            int starText = PlayerPrefs.GetInt("StarLevel" + levelList[i].levelText);
            if (starText >= 1) {
                btn.star1.SetActive(true);
            } else {
                btn.star1.SetActive(false);
            }
            if (starText >= 2) {
                btn.star2.SetActive(true);
            } else {
                btn.star2.SetActive(false);
            }
            if (starText >= 3) {
                btn.star3.SetActive(true);
            } else {
                btn.star3.SetActive(false);
            }
        }
    }

    void SaveLevel() {
        // Writes each LevelButton-tagged button's unLock value back under Level plus its label.
        GameObject[] ListLevel = GameObject.FindGameObjectsWithTag("LevelButton");
        foreach (GameObject btn in ListLevel) {
            LevelButton lv = btn.GetComponent<LevelButton>();
            PlayerPrefs.SetInt("Level" + lv.levelText.text, lv.unLock);
        }
    }

    public void LevelClick(string level) {
        AudioController.Instance.ButtonClick();
        playMenu.SetActive(true);
        // This local shadows the field and is reread from PlayerPrefs, which updateButton keeps in
        // step with the selected world.
        int world = PlayerPrefs.GetInt("World", 1);
        levelName.text = listWorld[world] + "-" + level;
        StartCoroutine(ScaleObject(playMenu));
        int starText = PlayerPrefs.GetInt("StarLevel" + level);
        // Stars are only switched on here, and CancelLoadLevel is what switches all three off
        // before the menu opens again.
        starBackground.SetActive(true);
        if (starText == 1) {
            star1.SetActive(true);
        } else if (starText == 2) {
            star1.SetActive(true);
            star2.SetActive(true);
        } else if (starText == 3) {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }
        levelLoad = level;
    }

    public void CancelLoadLevel() {
        AudioController.Instance.ButtonClick();
        starBackground.SetActive(false);
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
        boxPrice.SetActive(false);
        boxPriceUnlock.SetActive(false);
        playMenu.SetActive(false);
    }

    public void LoadLevels() {
        AudioController.Instance.ButtonClick();
        // The scene name is Level plus the stored key, for example Level7 or LevelBoss2.
        // CurrentLevel is written in this same call, well before LoadingScreen's one-second wait
        // ends. Bosses are saved as -1 to -4. Any other key is passed through int.Parse, which
        // throws FormatException on text that is not a number.
        FindObjectOfType<LoadingScreen>().LoadLevel("Level" + levelLoad);
        if (levelLoad.Equals("Boss1")) {
            PlayerPrefs.SetInt("CurrentLevel", -1);
        } else if (levelLoad.Equals("Boss2")) {
            PlayerPrefs.SetInt("CurrentLevel", -2);
        } else if (levelLoad.Equals("Boss3")) {
            PlayerPrefs.SetInt("CurrentLevel", -3);
        } else if (levelLoad.Equals("Boss4")) {
            PlayerPrefs.SetInt("CurrentLevel", -4);
        } else {
            PlayerPrefs.SetInt("CurrentLevel", int.Parse(levelLoad));
        }
    }

    private IEnumerator ScaleObject(GameObject obj) {
        Vector3 originScale = obj.transform.localScale;

        // Five steps of 0.05 grow each axis by 0.25 and five more shrink it back to the starting
        // scale. Each tiny wait ends no sooner than the next frame, so the pop takes about ten
        // frames.
        for (int i = 0; i < 5; i++) {
            yield return new WaitForSeconds(0.0001f);
            obj.transform.localScale = originScale + new Vector3(0.05f, 0.05f, 0.05f);
            originScale = obj.transform.localScale;
        }
        for (int i = 0; i < 5; i++) {
            yield return new WaitForSeconds(0.0001f);
            obj.transform.localScale = originScale + new Vector3(-0.05f, -0.05f, -0.05f);
            originScale = obj.transform.localScale;
        }
    }

    public void BackHome() {
        FindObjectOfType<LoadingScreen>().LoadLevel("Home");
    }

    private void updateButton(int world) {
        // Previous is hidden on world 1 and next on world 3, the same bounds that previousWorld
        // and nextWorld enforce.
        if (world == 1) {
            previousButton.SetActive(false);
        } else {
            previousButton.SetActive(true);
        }
        if (world == 3) {
            nextButton.SetActive(false);
        } else {
            nextButton.SetActive(true);
        }
        levelWorld.text = listWorld[world];
        // Element i belongs to world i+1, and only the current world's element is left active.
        for (int i = 0; i < listWorldObjs.Length; i++) {
            if (world == i + 1) {
                listWorldObjs[i].SetActive(true);
            } else {
                listWorldObjs[i].SetActive(false);
            }
        }
        
        totalStar.text = string.Empty + PlayerPrefs.GetInt("TotalStars" + world) + "/45";
        // Saving World here lets LevelClick, and later visits to this scene, read the chosen
        // world.
        PlayerPrefs.SetInt("World", world);
    }

    public void previousWorld() {
        if (world > 1) {
            world--;
            updateButton(world);
        }
    }

    public void nextWorld() {
        if (world < 3) {
            if (PlayerPrefs.GetInt("TotalStars" + world) >= 0) {
                world++;
                updateButton(world);
            } else {
                Debug.Log("Not enough 30 stars");
            }
        }
    }

    public void PlayBoss1() {
        // Boss 1 opens only when entry 14 is unlocked and StarLevel15 is above zero. The reward
        // box shows the locked art, and the unlocked art is laid over it once Boss1 is saved as 1.
        // PlayBoss2 and PlayBoss3 follow the same pattern with entries 29 and 44 and their own
        // keys.
        if (levelList[14].unlock == 1 &&  PlayerPrefs.GetInt("StarLevel15") > 0) {
            AudioController.Instance.ButtonClick();
            playMenu.SetActive(true);
            levelName.text = "Boss";
            boxPrice.SetActive(true);
            boxPrice.GetComponent<Image>().sprite = boxImage[0].GetComponent<Image>().sprite;
            if (PlayerPrefs.GetInt("Boss1") == 1) {
                boxPriceUnlock.SetActive(true);
                boxPriceUnlock.GetComponent<Image>().sprite = boxImageUnlocked[0].GetComponent<Image>().sprite;
            }
            StartCoroutine(ScaleObject(playMenu));
            levelLoad = "Boss1";
        }
    }

    public void PlayBoss2() {
        if (levelList[29].unlock == 1 && PlayerPrefs.GetInt("StarLevel30") > 0) {
            AudioController.Instance.ButtonClick();
            playMenu.SetActive(true);
            levelName.text = "Boss";
            boxPrice.SetActive(true);
            boxPrice.GetComponent<Image>().sprite = boxImage[1].GetComponent<Image>().sprite;
            if (PlayerPrefs.GetInt("Boss2") == 1) {
                boxPriceUnlock.SetActive(true);
                boxPriceUnlock.GetComponent<Image>().sprite = boxImageUnlocked[1].GetComponent<Image>().sprite;
            }
            StartCoroutine(ScaleObject(playMenu));
            levelLoad = "Boss2";
        }
    }

    public void PlayBoss3() {
        if (levelList[44].unlock == 1 && PlayerPrefs.GetInt("StarLevel45") > 0) {
            AudioController.Instance.ButtonClick();
            playMenu.SetActive(true);
            levelName.text = "Boss";
            boxPrice.SetActive(true);
            boxPrice.GetComponent<Image>().sprite = boxImage[2].GetComponent<Image>().sprite;
            if (PlayerPrefs.GetInt("Boss3") == 1) {
                boxPriceUnlock.SetActive(true);
                boxPriceUnlock.GetComponent<Image>().sprite = boxImageUnlocked[2].GetComponent<Image>().sprite;
            }
            StartCoroutine(ScaleObject(playMenu));
            levelLoad = "Boss3";
        }
    }
}
