/*
 * While snap is on, saves a PNG of the screen into the folder every two seconds, creating the
 * folder at start. The file number is Time.frameCount padded to four digits, so frame 57 gives
 * 0057 shot.png.
 */
using System.IO;
using UnityEngine;

public class Cmh : MonoBehaviour {
    public bool snap;
    public string folder = "ScreenshotFolder";
    public int frameRate = 1;
    private float timecheck;
  
	void Start () {
        Directory.CreateDirectory(folder);
	}
	
	// Update is called once per frame
	void Update () {
		if(snap)
        {
            timecheck += Time.deltaTime;
            if(timecheck >= 2)
            {
                timecheck = 0;
                string filename = string.Format("{0}/{1:D04} shot.png",
                folder, Time.frameCount);
                ScreenCapture.CaptureScreenshot(filename);
            }
        }
	}
}
