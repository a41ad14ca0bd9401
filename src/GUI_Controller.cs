/*
 * Draws the in-game HUD and the pause, mission-complete and mission-failed panels with Unity's
 * immediate-mode GUI, scaled from a 1280x800 layout to the actual screen. Other scripts read and
 * write the public static flags and counters (resume, missionSuccess, missionfailed, gameover,
 * KilledAnimals, health, bullet counts), so those fields carry game state between components.
 * Update compares KilledAnimals with GameController.enemiesShouldDie and starts a one-second
 * coroutine that switches the GUI to the success panel. OnGUI branches on resume: while true it
 * shows the HUD and a pause button; once false it shows whichever panels the pause, success and
 * failure flags select. Panel buttons resume play, reload the current scene, advance currentLevel
 * in PlayerPrefs or load "Menu", and Unity Ads are shown on pause and on each result screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class GUI_Controller : MonoBehaviour
{
	private Vector3 scale;
	private bool pause;

	/// <summary>
	/// Static fields keep their values across scene loads, so Awake and Start reset these flags
	/// whenever a level is loaded again.
	/// </summary>
	public static bool resume, gameover = true, gamestart = true;
	public static bool missionfailed, missionSuccess;
	public static int magzenebullets, totalbullets;
	public static float health;

	public static int weaponNumber = 2;

	public Texture pausebgtext,gameoverbg,failedbgtext,completebgtext;

	public GUIStyle pausebtnstyle,resumestyle,retrystyle,nextstyle,homestyle,textstyle, lblstyle, bulletstyle,titlestyle;

	public Texture BG , SuccessBG;

	public Texture counterbg,healthbg,ammobg;
	public static int KilledAnimals;

	public GameObject joystick;
	public GameObject playerRadarScript;

    public GameObject weaponObj;
    public PlayerWeapons PlayerWeaponsComponent;

	private float originalWidth = 1280;  // define here the original resolution
	private float originalHeight = 800; 
    public bool enableTestMode;
    /// <summary>
    /// Needs Camera.main to carry a CameraKick component. Time.timeScale is restored to 1 because
    /// the pause and result screens set it to 0, and that value carries over into a reloaded scene.
    /// </summary>
    void Awake(){
        weaponObj = Camera.main.transform.GetComponent<CameraKick>().weaponObj;
    	adstatus = true;
    	successNotStarted = true;
    	gamestart = true;
  		gameover = false;
    	Time.timeScale =1;
    	pause = false;
    	resume = true;
    	missionfailed = false;
    	missionSuccess = false;
    }

	// Use this for initialization
	void Start () {
		// KilledAnimals is reset here and not in Awake, so another script's Awake that changes it
		// is overwritten.
		KilledAnimals = 0;
		adstatus = true;
		gamestart = true;
 		gameover = false;
    	pause = false;
    	resume = true;
    	missionfailed = false;
    	missionSuccess = false;

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, false);
        }
	}
    /// <summary>
    /// Set in Awake. Update clears it after the first time the kill target is reached.
    /// </summary>
    bool successNotStarted;
	// Update is called once per frame
	void Update () {
		// successNotStarted makes sure the success coroutine is started only once per level, even though
		// the kill count stays at or above the target.
		if ( successNotStarted && KilledAnimals >= GameController.enemiesShouldDie)
        {
            StartCoroutine(waitforSuccess());
            successNotStarted = false;
        }
	}
	/// <summary>
	/// Makes the result-screen ad and the campaign unlock run once per result screen, because OnGUI
	/// runs several times each frame.
	/// </summary>
	bool adstatus = true;

    /// <summary>
    /// WaitForSeconds uses scaled time, so if the game is paused (timeScale 0) during the delay,
    /// the success screen waits until play resumes.
    /// </summary>
    IEnumerator waitforSuccess()
    {
        yield return new WaitForSeconds(1f);
        resume = false;
        missionSuccess = true;
        missionfailed = false;
    }
	string gameId = "YOUR_GAME_ID";
	public string zoneId = "rewardedVideoZone";
	void OnGUI ()
	{

		// For a 1920x1200 screen, scale is (1.5, 1.5). Every Rect below is given in 1280x800
		// coordinates and then stretched by the matrix.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight ; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale); 

		if (resume == true) {
            joystick.SetActive(true);

            GUI.DrawTexture (new Rect (110, 112, 280, 90), counterbg);
            GUI.Label(new Rect(180, 115, 200, 82), "KILLS : " + KilledAnimals.ToString() + " / " + GameController.enemiesShouldDie.ToString(), bulletstyle);
			// With originalHeight 800, this panel starts at y = 220 and the health panel below it
			// at y = 295.
			GUI.DrawTexture(new Rect (20, originalHeight/2-180, 240, 70),ammobg);
			GUI.Label(new Rect(120, originalHeight/2-170, 100, 50), magzenebullets.ToString()+" / "+totalbullets.ToString(),bulletstyle);
			GUI.DrawTexture(new Rect (20, originalHeight/2-105, 240, 70),healthbg);
			GUI.Label(new Rect(120, originalHeight/2-110, 100, 84), health.ToString()+" / 100",bulletstyle);
			if (missionfailed == false) {
				// Clearing resume means the next OnGUI pass skips the HUD and draws the pause
				// panel, because pause is now true.
				if (GUI.Button (new Rect (0, 110, 101, 95), "", pausebtnstyle)) {

                    joystick.SetActive(false);
					gameover = true;
					Time.timeScale = 0f;
                    resume = false;
					pause = true;

					Advertisement.Show();
				}
			}
		}


		// The pause, success and failure checks are independent, so more than one panel is drawn
		// if more than one flag is set.
		if (resume == false) {
			if (pause == true) {
				GUI.DrawTexture (new Rect (originalWidth / 2 - 450, originalHeight / 2 - 300, 900, 500), pausebgtext);
				if (GUI.Button (new Rect (originalWidth / 2 - 380, originalHeight / 2 - 40, 230, 80), "", resumestyle)) {
					
					gameover = false;
					Time.timeScale = 1;
					resume = true;
					pause = false;
				}
				if (GUI.Button (new Rect (originalWidth / 2 - 115, originalHeight / 2 - 40, 230, 80), "", retrystyle)) {
					gamestart = true;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					// Reloading runs this component's Awake and Start again, which reset the
					// static flags and time scale.
					Application.LoadLevel (Application.loadedLevel);
				}
				if (GUI.Button (new Rect (originalWidth / 2 + 140, originalHeight / 2 - 40, 230, 80), "", homestyle)) { 
					gamestart = true;
                    // Removes the radar prefabs before leaving for the menu scene.
                    Radar radarScript = playerRadarScript.GetComponent<Radar>();
                    radarScript.DestroypreviousRadarPrefabs();
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
                    Application.LoadLevel("Menu");
				}
			}
			if (missionSuccess == true) {
				gameover = true;
				if (adstatus) {

                    joystick.SetActive(false);
					// Progress is raised only on the newest level. With currentLevel 5 and
					// campaign2Completed 5, the count becomes 6. Replaying level 3 leaves it
					// unchanged.
					if (Application.loadedLevelName == "GamePlay2") {
                        Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign2Completed"));
						if (PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("campaign2Completed")) {
                            Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel")+" : "+PlayerPrefs.GetInt("campaign2Completed"));
							PlayerPrefs.SetInt ("campaign2Completed", PlayerPrefs.GetInt ("campaign2Completed") + 1);
						}
					}
          			Advertisement.Show();
					adstatus = false;
				}
				// Runs on every GUI pass while the panel is shown, so the game stays frozen until
				// a scene loads.
				Time.timeScale = 0f;
				GUI.DrawTexture (new Rect (originalWidth / 2 - 450, originalHeight / 2 - 300, 900, 500), completebgtext);
				// The && short-circuits, so the Next button is not drawn at level 20 or above.
				// From level 19 it stores 20 and reloads this same scene.
				if (PlayerPrefs.GetInt("currentLevel")<=19 && GUI.Button (new Rect (originalWidth / 2 - 380, originalHeight / 2 - 40, 230, 80), "", nextstyle)) {
					gamestart = true;
					PlayerPrefs.SetInt ("currentLevel", PlayerPrefs.GetInt ("currentLevel") + 1);
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel (Application.loadedLevel);
				}
				if (GUI.Button (new Rect (originalWidth / 2 - 115, originalHeight / 2 - 40, 230, 80), "", retrystyle)) {
					gamestart = true;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel (Application.loadedLevel);
				}
				if (GUI.Button (new Rect (originalWidth / 2 + 140, originalHeight / 2 - 40, 230, 80), "", homestyle)) { 
					gamestart = true;
                    Radar radarScript = playerRadarScript.GetComponent<Radar>();
                    radarScript.DestroypreviousRadarPrefabs();
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
                    Application.LoadLevel("Menu");
				}
			}
			if (missionfailed == true) {
				gameover = true;
				Time.timeScale = 0;
				if (adstatus) {

                    joystick.SetActive(false);
					adstatus = false;
          			Advertisement.Show();
				}
				GUI.DrawTexture (new Rect (originalWidth / 2 - 450, originalHeight / 2 - 300, 900, 500), failedbgtext);
				// Only two buttons are shown here, so the x offsets differ from the other panels.
				if (GUI.Button (new Rect (originalWidth / 2 - 350, originalHeight / 2 - 40, 230, 80), "", retrystyle)) {
					gamestart = true;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
                    Application.LoadLevel (Application.loadedLevel);
				}
				if (GUI.Button (new Rect (originalWidth / 2 + 110, originalHeight / 2 - 40, 230, 80), "", homestyle)) { 
					gamestart = true;
                    Radar radarScript = playerRadarScript.GetComponent<Radar>();
                    radarScript.DestroypreviousRadarPrefabs();
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
                    Application.LoadLevel("Menu");
				}
			}
		}
		
		// Restores the saved matrix so later GUI drawing is not scaled.
		GUI.matrix = svMat; // restore matrix

	}

}
