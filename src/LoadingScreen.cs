/*
 * Shows a loading panel whose text cycles through one, two and three dots every half second. After
 * a one-second delay it loads the named scene asynchronously, holding back activation until
 * progress reaches 0.9 and then allowing the switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    private AsyncOperation ao;
    public GameObject loadingScreen;
    public Text loadingText;
    private string[] textList = {"LOADING.", "LOADING..", "LOADING..." }; 
    private int index;
    private float time;

    // Use this for initialization
    void Start () {
        loadingText.text = textList[index];
    }
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        if (time > 0.5f) {
            time = 0;
            index++;
            // Wrapping after the third entry keeps index within 0 to 2 for textList.
            if (index > 2) {
                index = 0;
            }
            loadingText.text = textList[index];
        }
	}

    public void LoadLevel(string level) {
        loadingScreen.SetActive(true);
        StartCoroutine(LoadlevelProgress(level));
    }

    IEnumerator LoadlevelProgress(string level) {
        yield return new WaitForSeconds(1f);
        ao = SceneManager.LoadSceneAsync(level);
        // With activation disabled, Unity stops progress at 0.9 and isDone stays false, so the
        // loop itself has to turn activation on for the load to finish.
        ao.allowSceneActivation = false;
        while(!ao.isDone) {
            if(ao.progress == 0.9f) {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
        ao.allowSceneActivation = true;
    }
}
