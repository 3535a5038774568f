/*
 * Tracks the player car through an ordered set of checkpoint triggers and puts it back on the
 * track when it skips one, drives backwards or sticks to a hurdle. Start gathers the checkpoints.
 * The trigger handler then advances counter on each correct checkpoint, counts reverse passes in
 * backCount and, at the finish indicator, either resets the lap or ends the race. Race end and
 * respawn steps are spread over delayed Invoke calls, so banners, the screenshot, the car stop and
 * the camera handover happen in a fixed order. It also saves star ratings, slows time for jumps
 * and toggles the NOS flame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Playables;

public class wrongDirection : MonoBehaviour {
    public static wrongDirection instance;
    public GameObject FX_NOS;
	private player_pos_gui positionObject;
	private lap_script lap_scriptObject;
	public Text wrongDirectionText;
   bool resetCar;
    public int lastCheckpoint;
    public GameObject jumpCamera;
    public string lastCheckpointName;
    public GameObject[] checkpoints;
	/// <summary>
	/// Counts entries into already passed checkpoints since the last correct one; the 30th entry
	/// triggers a wrong-direction respawn.
	/// </summary>
	int backCount;
	int Temp_counter;
    /// <summary>
    /// Counts physics steps spent touching a hurdle without steering; it is reset when contact
    /// ends.
    /// </summary>
    int hurdleContactSteps;

    /// <summary>
    /// Holds the finishing place, 1 for first, set when the last lap ends and read by
    /// stars_pref_save.
    /// </summary>
    public int pos;
   bool isstay;
    public GameObject[] levels;
    /// <summary>
    /// Holds the number of checkpoints passed in order this lap; it also picks the respawn
    /// checkpoint.
    /// </summary>
    public int counter;
   public Vector3 torque;
   public ForceMode forcemode;
    public bool exploded;
    int starCount;
    public bool stars_Anim;
void Start ()
    {
		counter = 0;
        positionObject = GameObject.FindGameObjectWithTag("Player").GetComponent<player_pos_gui>();
        jumpCamera = GameObject.FindWithTag("jumpcamera");
        jumpCamera.SetActive(false);
        instance = this;
        FX_NOS = GameObject.FindWithTag("NosFlame").gameObject;
        FX_NOS.SetActive(false);
        lap_scriptObject  = GameObject.Find("LapSystem").GetComponent<lap_script>();
        // The last child of Triggers is left out, so a parent with 23 children yields 22
        // checkpoints, checkpoint i being child i.
        checkpoints = new GameObject[GameObject.FindWithTag("Triggers").transform.childCount-1];
    
    for ( int i=0; i <checkpoints.Length;i++ )
        {
            checkpoints[i] = GameObject.FindWithTag("Triggers").transform.GetChild(i).gameObject;
        }
    }
    
    /// <summary>
    /// Start hides the NOS flame; these two calls let other scripts show and hide it.
    /// </summary>
    public void fx_nos_on()
    {
        FX_NOS.SetActive(true);
    }
    public void fx_nos_off()
    {
        FX_NOS.SetActive(false);
    }
    public void jumpCameraOff()
    {
        Time.timeScale = 1f;
        jumpCamera.SetActive(false);
        gameplayManager.instance.HUD.SetActive(true);
        gameplayManager.instance.newGui.SetActive(true);
        return;
    }
    //where ever car1 will reach, its hud will be turned off
    void car1controlOff()
    {
        if(MenuManager.instance.car_counter == 0)
        {
            gameplayManager.instance.HUD.SetActive(false);
            gameplayManager.instance.newGui.SetActive(false);
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "hurdels")
        {
            // Entering a hurdle trigger schedules a respawn two seconds later, separate from the
            // collision handling further down.
            Invoke("respawnCarPostion", 2f);
        }
        if (col.gameObject.tag == "jumpTrigger") {
            jumpCamera.SetActive(true);
            // Invoke delays run on scaled time, so at 0.6 the 1.1 second wait lasts about 1.8 real
            // seconds.
            Time.timeScale = 0.6f;
            Invoke("jumpCameraOff", 1.1f);
        }
        if (col.gameObject.tag == "forward")
        {
            // Checkpoints must be named by their order: counter is raised first and then compared
            // with the name. With counter at 4, a trigger named 5 is accepted and retagged back,
            // so passing it again counts as reversing. A trigger named 7 rolls counter back to 4
            // and respawns the car at checkpoints[3].
            counter++;
            print("corrext counter is:" + counter +"col object name is: "+col.gameObject.name);
            if (counter.ToString() == col.gameObject.name) {
                col.gameObject.tag = "back";
                wrongDirectionText.text = " ";
                backCount = 0;
            }

            else
            {
                counter--;
                wrongDirectionText.text = "CheckPoint is Missing";
                Invoke("respawnCarPostion", 1f);
            }
        }
        else if (col.gameObject.tag == "back")
        {
            backCount++;
            print("backkkkkkkkk : " + backCount);
            // Reversing is only reported on the 30th entry into passed checkpoints, after which
            // the count starts again.
            if (backCount == 30)
            {
                backCount = 0;
                wrongDirectionText.text = "Wrong Direction";
                Invoke("respawnCarPostion", 1f);
            }
        }
       
        if (col.gameObject.name == "indicator")
        {
            if (!gameplayManager.instance.Levels[0].activeSelf)
            {
                // The lap only counts once every checkpoint has been passed in order.
                if (counter == checkpoints.Length)
                {
                    if (positionObject.currentlap == lap_scriptObject.numberOfLaps - 1)
                    {
                        gameplayManager.instance.final_lap_bar.SetActive(true);
                        Invoke("finalLap_bar_off", 1.5f);
                    }
                    // Taken together, these branches reset the tags and counter whenever the count
                    // is above 10; with 10 or fewer checkpoints nothing is reset here.
                    if (counter == 22)
                    {
                        foreach (GameObject g in checkpoints)
                        {
                            g.gameObject.tag = "forward";
                        }
                        counter = 0;

                    }
                    else if (counter == 31)
                    {
                        foreach (GameObject g in checkpoints)
                        {
                            g.gameObject.tag = "forward";
                        }
                        counter = 0;

                    }
                    else if (counter > 15)
                    {
                        print("else if entered");
                        foreach (GameObject g in checkpoints)
                        {
                            g.gameObject.tag = "forward";
                        }
                        counter = 0;
                    }
                    else if (counter < 22 && counter > 10)
                    {
                        foreach (GameObject g in checkpoints)
                        {
                            g.gameObject.tag = "forward";
                        }
                        counter = 0;
                    }
                    // This is checked after the reset, so the finish depends only on the lap
                    // number, not on counter.
                    if (positionObject.currentlap == lap_scriptObject.numberOfLaps)
                    {
                        MoreMountains.HighroadEngine.CarBehaviour.instance._engineSoundPitch = 0f;
                        // Adding one turns raceposition 0 into place 1, which the branch below and
                        // stars_pref_save read as first.
                        pos = positionObject.raceposition + 1;
                        lap_scriptObject.lapDisplay.text = "Finished";
                        gameplayManager.instance.HUD.SetActive(false);
                        gameplayManager.instance.newGui.SetActive(false);
                        positionObject.showgui = false;
                        gameplayManager.instance.finishingCam1.SetActive(true);
                        // A top-three finish enables Next and shows the finished banner; any other
                        // place disables Next and shows the fail banner. Both paths then take a
                        // screenshot at 1.5 seconds and show the complete panel at 4. The player
                        // car is stopped at 1.3 seconds and the camera is handed to an AI car at
                        // 3.
                        if (pos == 1 || pos == 2 || pos == 3)
                        {

                            gameplayManager.instance.NextBtn.GetComponent<Button>().interactable = true;
                            gameplayManager.instance.levelCompleteParticles.SetActive(true);
                            gameplayManager.instance.finished.SetActive(true);
                            Invoke("complete_Panel", 4.0f);
                            gameplayManager.instance.finishedfail.SetActive(false);

                            Invoke("captureSreenshot", 1.5f);
                        }
                        else
                        {
                            gameplayManager.instance.NextBtn.GetComponent<Button>().interactable = false;

                            gameplayManager.instance.finished.SetActive(false);
                            Invoke("complete_Panel", 4);
                            gameplayManager.instance.finishedfail.SetActive(true);
                            Invoke("captureSreenshot", 1.5f);
                        }
                        
                        Invoke("playerCarStop", 1.3f);
                        Invoke("playerAIrun", 3f);
                        
                    }


                }
            }
            else
            {
                print("tutoriallllaaa");
                // This runs only for the tutorial level. An S_level1 value of 3 marks it done, so
                // currentLevel advances on the first completion only.
                if (gameplayManager.instance.Levels[0].activeSelf)
                {
                    tutorial.instance.tutsTriggers.SetActive(false);
                    gameplayManager.instance.booster.Stop();
                    if (PlayerPrefs.GetInt("S_level1") != 3)
                    {
                        LevelSelection.instance.currentLevel += 1;
                        PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                    }
                    PlayerPrefs.SetInt("S_level1", 3);
                }

                Invoke("tutorialCameraMove", 0.1f);
                gameplayManager.instance.levelCompleteParticles.SetActive(true);
                gameplayManager.instance.HUD.SetActive(false);
                gameplayManager.instance.newGui.SetActive(false);
                positionObject.showgui = false;
                gameplayManager.instance.tutorialCompletePanel.SetActive(true);
            }
        }

       
    }
    public void tutorialCameraMove()
    {
        GameObject.FindWithTag("Player").GetComponent<hoMove>().enabled = true;
    }
    public void complete_Panel()
    {
        gameplayManager.instance.finished.SetActive(false);
        gameplayManager.instance.finishedfail.SetActive(false);
        gameplayManager.instance.completePanel1.SetActive(true);
    }
    public void captureSreenshot()
    {
        captureandshare_evrilix.instance.captureit_ramito();
    }
    void finalLap_bar_off()
    {
        gameplayManager.instance.final_lap_bar.SetActive(false);
    }

    #region stars fill on complete level
    /// <summary>
    /// Levels 2 to 21 map to Levels[1] to Levels[20] and to the keys S_level2 to S_level21; only
    /// the active level is scored.
    /// </summary>
    public void stars_pref_save() {
        for (int i = 2; i <= 21; i++)
        {
            if (gameplayManager.instance.Levels[i-1].activeSelf)
            {
                stars_Anim = true;
                // Places 1, 2 and 3 give 3, 2 and 1 stars; any other place gives 0.
                if (pos == 1)
                {
                    starCount = 3;
                }
                else if (pos == 2)
                {
                    starCount = 2;
                }
                else if (pos == 3)
                {
                    starCount = 1;
                }
                else
                {
                    starCount = 0;
                }
                // A result is saved only when it is at least the stored count, so a stored 2 stays
                // when the player later finishes third and earns 1.
                if (starCount >= PlayerPrefs.GetInt("S_level" + i))
                {
                    PlayerPrefs.SetInt("S_level" + i, starCount);
                }
            }
        }
    }
    #endregion

    public void playerCarStop() {
        // Making the body kinematic stops physics from moving the car after the finish.
        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
    }
    public void playerAIrun()
    {
        gameplayManager.instance.finishingCam1.SetActive(false);
        // After a race, the camera follows the first AI car whose stop flag is false, checked in
        // the order 1, 2, 3; when all are stopped, l_cam3 is switched on instead.
        if (gameplayManager.instance.tutorial)
        {
            RCC_Camera.instance.playerCar = GameObject.FindWithTag("Player").transform;
        }
        else
        {
            if (!gameplayManager.instance.Isai1Stop)
            {
                RCC_Camera.instance.playerCar = GameObject.FindWithTag("AiCar1").transform;

            }
            else if (!gameplayManager.instance.Isai2Stop)
            {
                RCC_Camera.instance.playerCar = GameObject.FindWithTag("AiCar2").transform;
            }
            else if (!gameplayManager.instance.Isai3Stop)
            {
                RCC_Camera.instance.playerCar = GameObject.FindWithTag("AiCar3").transform;
            }
            else
            {
                lerpCamera.instance.l_cam3.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Runs every physics step while touching a hurdle: steering input 1 applies +1050 and input -1
    /// applies -850 of torque around the car's local y axis.
    /// </summary>
    void OnCollisionStay(Collision col)
	{
		if (col.gameObject.tag == "hurdels")
        {
              Rigidbody rb = gameObject.GetComponent<Rigidbody>();
              if (rb)
              {
                  if (GamePlayController.instance.mobileSteering == 1)
                  {
                      torque = new Vector3(0,1050,0);
                      rb.AddRelativeTorque(torque, forcemode);

                  }
                  else if (GamePlayController.instance.mobileSteering == -1)
                  {
                      torque = new Vector3(0, -850, 0);
                      rb.AddRelativeTorque(torque, forcemode);

                  }
                  else
                  {
                      // With no steering, the car is respawned after more than 50 consecutive
                      // contact steps, and the count starts over.
                      hurdleContactSteps++;
                      isstay = true;
                      if (hurdleContactSteps > 50)
                      {
                          Invoke("respawnCarPostion", 0.1f);
                          hurdleContactSteps = 0;
                      }
                  }
              }

            
		}
	}
    void emojiesOff()
    {

    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "hurdels")
        {
            Invoke("emojiesOff", 3f);
        }
    }
    void OnCollisionExit(Collision col)
	{
		if(col.gameObject.tag == "hurdels")
		{
            // Leaving the hurdle clears the contact count, so only an unbroken stretch of contact
            // leads to a respawn.
            hurdleContactSteps = 0;
            isstay = false;
		}
	}

	/// <summary>
	/// Uses the player's positionn value as the name of a scene object, puts the car at that
	/// object's fourth child and turns it to match the closest position_sensor.
	/// </summary>
	public void resetCarPostion()
	{
		lastCheckpoint = positionObject.positionn;
		lastCheckpointName = lastCheckpoint.ToString ();
		transform.position = GameObject.Find (lastCheckpointName).transform.GetChild (3).position;
        transform.rotation = positionObject.closest.gameObject.GetComponent("position_sensor").transform.rotation;
    }

	public void respawnCarPostion()
	{
        Invoke("emojiesOff", 4f);
        backCount = 0;
        wrongDirectionText.text = " ";
        // A counter of N means N checkpoints passed, so the car goes to checkpoints[N-1], the last
        // one reached; with counter at 0 it goes to the first checkpoint.
        if (counter >= 1 && counter <= checkpoints.Length)
        {
            GameObject.FindWithTag("Player").transform.rotation = checkpoints[counter - 1].transform.rotation;
            GameObject.FindWithTag("Player").transform.position = checkpoints[counter - 1].transform.position;
        }
        else {
            print("check points are null");
            GameObject.FindWithTag("Player").transform.rotation = checkpoints[counter ].transform.rotation;
            GameObject.FindWithTag("Player").transform.position = checkpoints[counter].transform.position;

        }
    }
    public void rcc_camera_on()
    {
        // Turns the RCC_Camera component back on for the object tagged rcc_camera.
        GameObject.FindWithTag("rcc_camera").GetComponent<RCC_Camera>().enabled = true;
    }
}
