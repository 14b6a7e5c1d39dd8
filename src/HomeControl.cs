/*
 * Handles the home screen: it starts the normal music track on load, and the play button plays a
 * click and loads the LevelManager scene through the scene's LoadingScreen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
        AudioController.Instance.MusicPlay((int) AudioController.Musics.Normal);
    }
    public void PlayGame() {
        AudioController.Instance.ButtonClick();
        FindObjectOfType<LoadingScreen>().LoadLevel("LevelManager");
    }

    public void RateGame() {
        Application.OpenURL("");
    }
}
