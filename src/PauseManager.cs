/*
 * Handles the pause menu buttons. Start sets the sound-on icon from the saved Mute flag and hands
 * levelText to GameController. Replay, resume and back-to-map are passed on to GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour {

    public GameObject soundOn;
    public Text levelText;
    private int mute;
    private bool isMute;

    // Use this for initialization
    void Start () {
        mute = PlayerPrefs.GetInt("Mute", 0);
        if(mute == 1) {
            soundOn.SetActive(false);
        } else {
            soundOn.SetActive(true);
        }
        GameController.Instance.SetLevelName(levelText);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BackToMap() {        
        GameController.Instance.BackToMap();
    }

    public void Replay() {
        Debug.Log("Replay");
        GameController.Instance.Replay();
    }

    public void Resume() {
        Debug.Log("Resume");
        GameController.Instance.Resume();
    }

    public void ChangeSound() {
        // The saved flag is read fresh and inverted: a stored 1 unmutes and anything else mutes,
        // and the icon follows the new state. This method never writes Mute itself, so the next
        // toggle depends on what PlayerPrefs holds at that time.
        mute = PlayerPrefs.GetInt("Mute", 0);
        if (mute == 1) {
            isMute = false;
        } else {
            isMute = true;
        }
        AudioController.Instance.Mute(isMute);
        if (isMute) {
            soundOn.SetActive(false);
        } else {
            soundOn.SetActive(true);
        }
    }
}
