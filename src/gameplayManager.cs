/*
 * Runs one race scene from setup to exit. Awake switches on the level object for the selected
 * level and places the chosen car at the start marker. Start then finds the AI cars, the lap
 * system and the sound sources, and loads car stats and volumes from PlayerPrefs. Each frame the
 * manager watches the shared lap text; when it reads "Finished" outside the first level,
 * Level_complete runs once, grants rewards by finishing place, updates saved progress and shows
 * result panels. Pause, resume, retry and home buttons adjust time scale, volumes and ads, and the
 * home path goes through timed Invoke steps into an async load of the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Meant as a single MonoBehaviour per race scene, since Awake overwrites the static instance with
/// whichever copy wakes last.
/// </summary>
public class gameplayManager : MonoBehaviour
{
    /// <summary>
    /// Shown ten seconds after a race that ends outside the top three, and hidden by
    /// CloseupgradePanel or upgradeButton.
    /// </summary>
    public GameObject upgrade_panel;
    /// <summary>
    /// Set only where Level_complete has moved LevelSelection.instance.currentLevel, so Retry knows
    /// to step it back; it stays false after a loss or a held-back stage gate.
    /// </summary>
    bool retry;

    public GameObject fullTopCamera;
    public GameObject thirdCam;
    public AudioSource booster;
    /// <summary>
    /// Indices 0, 1 and 2 are played by starHitAudio, crownHitAudio and tickHitAudio, so the array
    /// needs at least three sources.
    /// </summary>
    public AudioSource[] onlevelCompleteAudios;
    public Text m_Text;
    public GameObject playerPos;
    public GameObject tutorialCompletePanel;
    /// <summary>
    /// The player's position component, read every third frame in LateUpdate; its raceposition
    /// value indexes PosTextures directly.
    /// </summary>
    private player_pos_gui positionObject;
    public Text show_driftPoints;
    public bool skidCar = false;
    /// <summary>
    /// Assigned in Awake; this class also reaches its own fields through it, for example
    /// instance.booster in LateUpdate.
    /// </summary>
    public static gameplayManager instance;

    public GameObject NOS;
    public GameObject NOS1;
    public GameObject Right;
    public GameObject Left;
    public GameObject finishingCam1;

    /// <summary>
    /// Level n is at index n-1. Later code picks the reward tier and pause targets by which element
    /// is active, not by the level number. Element 0 is the one excluded from the finish check and
    /// the camera handoff.
    /// </summary>
    public GameObject[] Levels;
    public GameObject HUD;
    public GameObject finished;
    public GameObject completePanel1;

    public GameObject newGui;
    public Text finishedPosition;
    public GameObject[] position_images;
    public bool tutorial = false;
    public Text fps;
    public Sprite[] positions_img;
    public GameObject pos_img;

    public bool isPause = false;
    public GameObject pausePanel;

    public Sprite position_final_completePanel_img;
    public GameObject position_final_completePanel;

    public GameObject levelCompleteParticles;

    public GameObject loading;

    public int targetFps = 70;

    /// <summary>
    /// Frame divisor for LateUpdate: with 3, the position badge and finish check run on frames
    /// whose count is a multiple of 3, about 23 times a second at the 70 fps cap.
    /// </summary>
    int interval = 3;

    /// <summary>
    /// Guard that lets the finish sequence in LateUpdate start only once; Level_complete also
    /// requires it to be true before doing anything.
    /// </summary>
    public bool isComplete;

    public GameObject final_lap_bar;
    /// <summary>
    /// camChanger's counter; it holds 0, 1 or 2 between calls because the third preset resets it to
    /// 0.
    /// </summary>
    int cam = 0;


    /// <summary>
    /// Set by loading_on the first time it runs so Home_rewind is scheduled only once; nothing in
    /// this class sets it back to false.
    /// </summary>
    public bool go_home;
    
    RCC_CarControllerV3 Getplayer;

    Animator backMove;




    public AudioClip[] gameMusics;
    int randMusic;

    public AudioSource skidmark_sound;

    /// <summary>
    /// Every source here gets the effects volume in Start and resume and half of it in pause. Index
    /// 20 is also started as the completion track in LateUpdate, so the array needs at least 21
    /// entries.
    /// </summary>
    public AudioSource[] allAudios;


    public GameObject finishedfail;
    public Text cashOnComplete;
    public Text gemsOnComplete;
    /// <summary>
    /// Stage gate flags. checkStage and checkStageFirst set them, and Level_complete reads them at
    /// the stage-boundary values of the saved levels count. stage1 starts true, but no branch shown
    /// here reads it.
    /// </summary>
    public bool stage1 = true;
    public bool stage2 = false;
    public bool stage3 = false;
    public bool stage4 = false;

    public GameObject loadingImage;
    public Sprite[] loadingSprites;
    int loadingnum;

    public GameObject gameplayMusic;
    public GameObject NextBtn;


    /// <summary>
    /// Lap and position references filled in Start from tagged objects; AicarStopLogic compares the
    /// AI lap counters against lap_scriptObject.numberOfLaps.
    /// </summary>
    player_pos_gui playerScript;
    Computer_Car_Script AICar1laps;
    Computer_Car_Script AICar2laps;
    Computer_Car_Script AICar3laps;
    lap_script lap_scriptObject;

    /// <summary>
    /// Movement components of the three AI cars; their Stop is called 1.6 seconds after each car's
    /// final lap is detected.
    /// </summary>
    hoMove ai1;
    hoMove ai2;
    hoMove ai3;


    
    /// <summary>
    /// Each flag is set as soon as its AI car completes the race length, ahead of the delayed stop,
    /// and cameraOncomplete uses the flags to choose which car the camera follows.
    /// </summary>
    public bool Isai1Stop =false;
    public bool Isai2Stop =false;
    public bool Isai3Stop = false;

    /// <summary>
    /// Three target labels on the pause screen filled by onPauseObjectiveShow; indices 0 to 2 are
    /// written, so at least three Text entries are needed.
    /// </summary>
    public Text[] DFPauseObj;

    public Sprite[] moreGamesBanners;
    /// <summary>
    /// Shared between onPauseObjectiveShow, which picks the banner, and moreGameslinks, which opens
    /// the page for that same choice.
    /// </summary>
    int moreRandom;
    public GameObject moreGames;
    public GameObject playercars;

    /// <summary>
    /// Reference rotations for tilting the player's first child in LateUpdate; Start replaces any
    /// Inspector values with the objects tagged from, toL and toR.
    /// </summary>
    public Transform from, toL,toR;
    /// <summary>
    /// Multiplies Time.time to give the Lerp fraction; at 0.07 the fraction reaches 1 at about 14.3
    /// seconds of game time and stays clamped there afterwards.
    /// </summary>
    public float speed = .07f;

    // Start is called before the first frame update
    void Start()
    {
        // The ad manager is reached through its static instance, so it must already exist when
        // this scene starts.
        AdsManager.instance.HideRectBanner();
        AdsManager.instance.LogEvent("GamePlay Scene open and user playing level no. :" + LevelSelection.instance.currentLevel);
        AdsManager.instance.HideBanner();
        // Every tag used here must exist in the scene: FindWithTag returns null when nothing
        // matches, and the .transform or GetComponent after it then throws, ending Start early.
        from = GameObject.FindWithTag("from").transform;
        toL = GameObject.FindWithTag("toL").transform;
        toR = GameObject.FindWithTag("toR").transform;
        lap_scriptObject = GameObject.Find("LapSystem").GetComponent<lap_script>();
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<player_pos_gui>();
        AICar1laps = GameObject.FindGameObjectWithTag("AiCar1").GetComponent<Computer_Car_Script>();
        AICar2laps = GameObject.FindGameObjectWithTag("AiCar2").GetComponent<Computer_Car_Script>();
        AICar3laps = GameObject.FindGameObjectWithTag("AiCar3").GetComponent<Computer_Car_Script>();

        // The same three tagged AI objects supply both their lap counters and their movement
        // components.
        ai1 = GameObject.FindGameObjectWithTag("AiCar1").GetComponent<hoMove>();
        ai2 = GameObject.FindGameObjectWithTag("AiCar2").GetComponent<hoMove>();
        ai3 = GameObject.FindGameObjectWithTag("AiCar3").GetComponent<hoMove>();
        isLevel5 = false;
        allAudios[20].Stop();
        allAudios[20].volume = 0;
        
        print("Current level is : " + LevelSelection.instance.currentLevel);

        // Resetting this here means a value written by upgradeButton only survives until the next
        // race starts.
        PlayerPrefs.SetInt("IsUpgradePanel", 0);

        // Music and effects volumes are stored separately under menuMusic and menuAudio; a key
        // never written reads as 0, which mutes the source.
        gameplayMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("menuMusic");


        for (int a = 0; a < allAudios.Length; a++) {

            allAudios[a].volume = PlayerPrefs.GetFloat("menuAudio");
        }

        // Random.Range with int arguments excludes the upper bound, so this picks 0 to 3 and
        // gameMusics needs four clips.
        randMusic = Random.Range(0, 4);
        print("random numberrr is :" + randMusic);

        // The clip is assigned before the off/on toggle, so the re-enabled source holds the chosen
        // track.
        GameObject.Find("Music").GetComponent<AudioSource>().clip = gameMusics[randMusic];
        GameObject.Find("Music").GetComponent<AudioSource>().enabled = false;
        GameObject.Find("Music").GetComponent<AudioSource>().enabled = true;

        // High angular drag with zero linear drag damps spinning of the player body without
        // slowing its straight-line motion.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().angularDrag = 100;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().drag = 0;

        // With vSync off, the 70 fps target set in Awake is what limits the frame rate.
        QualitySettings.vSyncCount = 0;
        // Car stats are read per car under keys suffixed with the selected car index, for example
        // velocityIs2 for car 2; a key never written returns 0.0, giving that stat a value of
        // zero.
        GameObject.FindGameObjectWithTag("Player").GetComponent<MoreMountains.HighroadEngine.CarController>().MaximumVelocity = PlayerPrefs.GetFloat("velocityIs" + MenuManager.instance.car_counter);
        GameObject.FindGameObjectWithTag("Player").GetComponent<MoreMountains.HighroadEngine.CarController>().Acceleration = PlayerPrefs.GetFloat("accelerationIs" + MenuManager.instance.car_counter);
        GameObject.FindGameObjectWithTag("Player").GetComponent<MoreMountains.HighroadEngine.CarController>().SteeringSpeed = PlayerPrefs.GetFloat("steeringSpeedIs" + MenuManager.instance.car_counter);


    }

    /// <summary>
    /// Random.Range(0, 4) yields 0 to 3, so loadingSprites needs at least four sprites.
    /// </summary>
    public void random_loading() {
        loadingnum = Random.Range(0, 4);
        loadingImage.GetComponent< Image>().sprite = loadingSprites[loadingnum];
    }

    public void skidPlay() {

        skidmark_sound.Play();
    }
    public void skidStop() {

        skidmark_sound.Stop();
    }
    /// <summary>
    /// Tints the first child renderer of the selected car by its saved colour code: 1 green, 2 red,
    /// 3 blue, 4 yellow, 5 gray, 6 magenta. A code of 0 or any other value leaves the material as
    /// it was.
    /// </summary>
    public void getColor() {
        if (PlayerPrefs.GetInt("color_selected" + MenuManager.instance.car_counter) == 1)
        {
            playercars.transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.green;
        }
        if (PlayerPrefs.GetInt("color_selected" + MenuManager.instance.car_counter) == 2)
            {
            playercars.transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.red;
        }
        if (PlayerPrefs.GetInt("color_selected" + MenuManager.instance.car_counter) == 3)
        {
            playercars.transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.blue;
        }
        if (PlayerPrefs.GetInt("color_selected" + MenuManager.instance.car_counter) == 4)
        {
            playercars.transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("color_selected" + MenuManager.instance.car_counter) == 5)
            {
            playercars.transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.gray;
        }
        if (PlayerPrefs.GetInt("color_selected" + MenuManager.instance.car_counter) == 6)
            {
            playercars.transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = Color.magenta;
        }
    }

    /// <summary>
    /// Awake runs before any Start in the scene, so the active level, the car placement and the
    /// static instance are set up before Start looks up the tagged objects.
    /// </summary>
    private void Awake()
    {

        Application.targetFrameRate = 70;
        instance = this;
        isComplete = false;
        getColor();
        



        // The selected car must be active before the Player tag lookup on the next line and in
        // Start, because tag searches only find active objects.
        GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.SetActive(true);
        positionObject = GameObject.FindWithTag("Player").GetComponent<player_pos_gui>();
        // Each branch activates Levels[n-1] for level n and moves the car to player_Pos.
        // GameObject.Find only returns active objects, so the marker is looked up after SetActive,
        // which lets a marker inside that level be found. For example, level 7 activates
        // Levels[6]. A level outside 1 to 21 activates nothing and leaves the car where it is.
        if (LevelSelection.instance.currentLevel == 1)
        {
            Levels[0].SetActive(true);
            // Only level 1 sets the tutorial flag.
            tutorial = true;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }

        if (LevelSelection.instance.currentLevel == 2) {
            Levels[1].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 3)
        {
            Levels[2].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 4)
        {
            Levels[3].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 5)
        {
            Levels[4].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 6)
        {
            Levels[5].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 7)
        {
            print("level7");
            Levels[6].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 8)
        {
            Levels[7].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 9)
        {
            Levels[8].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 10)
        {
            Levels[9].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 11)
        {
            Levels[10].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 12)
        {
            Levels[11].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 13)
        {
            Levels[12].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 14)
        {
            Levels[13].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 15)
        {
            Levels[14].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 16)
        {
            Levels[15].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 17)
        {
            Levels[16].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 18)
        {
            Levels[17].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 19)
        {
            Levels[18].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 20)
        {
            Levels[19].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }
        if (LevelSelection.instance.currentLevel == 21)
        {
            Levels[20].SetActive(true);
            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.position = GameObject.Find("player_Pos").transform.position;

            GameObject.Find("PlayerCars").transform.GetChild(MenuManager.instance.car_counter).gameObject.transform.rotation = GameObject.Find("player_Pos").transform.rotation;
        }




    }

    void LateUpdate()
    {

        // For example, frames 300, 303 and 306 pass this check, while frames 301 and 302 skip both
        // the badge update and the finish check.
        if (Time.frameCount % interval == 0)
        {
            // Until the lap text reads Finished, the badge shows the texture at the player's
            // current race position index, so PosTextures must cover every value raceposition can
            // take.
            if (getPositionSensor.instance.lapText.text != "Finished")
            {
                playerPos.GetComponent<RawImage>().texture = positionObject.PosTextures[positionObject.raceposition];
            }

            // Four guards make this fire once: the lap text reads Finished, the complete panel is
            // not showing, Levels[0] is not active and isComplete is still false.
            if (getPositionSensor.instance.lapText.text == "Finished" && !completePanel1.activeSelf && !Levels[0].activeSelf && !isComplete)
            {
                
                // Set before Level_complete is called, because that method does nothing unless
                // isComplete is already true.
                isComplete = true;
                instance.booster.Stop();
                Level_complete();
                // The completion track plays at the music volume while gameplay music drops to a
                // fifth; a menuMusic of 0.5 gives 0.5 and 0.1.
                allAudios[20].Play();
                allAudios[20].volume = PlayerPrefs.GetFloat("menuMusic");
                gameplayMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("menuMusic")/5;


            }
        }

        // Tilts the player's first child toward toL or toR by steering direction, or holds it at
        // from when centred. The Lerp fraction uses total game time, not time since the steer
        // began: at 5 seconds it is 0.35, and from about 14.3 seconds on it is clamped to 1, so
        // the full target rotation is applied. Any other steering value leaves the rotation
        // untouched.
        if (GamePlayController.instance.mobileSteering == -1)
        {
            GameObject.FindWithTag("Player").transform.GetChild(0).gameObject.transform.rotation = Quaternion.Lerp(from.rotation, toL.rotation, Time.time * speed);
        }
        else if (GamePlayController.instance.mobileSteering == 1)
        {
            GameObject.FindWithTag("Player").transform.GetChild(0).gameObject.transform.rotation= Quaternion.Lerp(from.rotation, toR.rotation, Time.time * speed);
        }
        else if (GamePlayController.instance.mobileSteering == 0)
        {
            // Lerp between a rotation and itself always yields that rotation, so the fraction has
            // no effect here.
            GameObject.FindWithTag("Player").transform.GetChild(0).gameObject.transform.rotation= Quaternion.Lerp(from.rotation, from.rotation, Time.time * speed);
        }
    }


    bool isLevel5;
    /// <summary>
    /// Runs every frame: it sets a manager child by the saved effects volume, checks AI finishers,
    /// and after the player finishes retargets the camera.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % interval == 1)
        {
        }
        
        // An effects volume of 0.3 or less turns child 3 of lerpCamera's Managers object off, and
        // anything above turns it on; because this runs every frame, a new saved value is picked
        // up on the next frame.
        if (PlayerPrefs.GetFloat("menuAudio") <= 0.3)
        {
            lerpCamera.instance.Managers.transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            lerpCamera.instance.Managers.transform.GetChild(3).gameObject.SetActive(true);

        }
        AicarStopLogic();

        // Called every frame after the finish, so the camera target moves on to the next AI car as
        // each one gets flagged.
        if (getPositionSensor.instance.lapText.text == "Finished")
        {
            cameraOncomplete();
        }
    }

    /// <summary>
    /// An AI car whose currentlap minus one equals the lap count has completed every lap; with 3
    /// laps, currentlap 4 triggers. Its flag is set at once and its hoMove stop follows 1.6 seconds
    /// later through Invoke.
    /// </summary>
    public void AicarStopLogic()
    {
        if (AICar1laps.currentlap - 1 == lap_scriptObject.numberOfLaps)
        {
            Invoke("ai1Stop", 1.6f);
            Isai1Stop = true;
        }
        if (AICar2laps.currentlap - 1 == lap_scriptObject.numberOfLaps)
        {
            Invoke("ai2Stop",1.6f);

            Isai2Stop = true;
        }
        if (AICar3laps.currentlap - 1 == lap_scriptObject.numberOfLaps)
        {
            Invoke("ai3Stop", 1.6f);

            Isai3Stop = true;
        }
    }

    /// <summary>
    /// Invoke calls these three by method name from AicarStopLogic, so renaming any of them stops
    /// the delayed AI stop from running.
    /// </summary>
    public void ai1Stop()
    {
        ai1.Stop();
    }
    public void ai2Stop()
    {
        ai2.Stop();
    }
    public void ai3Stop()
    {
        ai3.Stop();
    }

    /// <summary>
    /// After the player finishes, the camera follows AiCar1 until it is flagged, then AiCar2, then
    /// AiCar3. Once all three are flagged it turns on l_cam3 instead. On Levels[0] it stays on the
    /// player.
    /// </summary>
    public void cameraOncomplete()
    {
        if (!Levels[0].activeSelf)
        {
            if (instance.Isai1Stop == false)
            {
                RCC_Camera.instance.playerCar = GameObject.FindWithTag("AiCar1").transform;
            }
            else if (instance.Isai2Stop == false)
            {
                RCC_Camera.instance.playerCar = GameObject.FindWithTag("AiCar2").transform;
            }
            else if (instance.Isai3Stop == false)
            {
                RCC_Camera.instance.playerCar = GameObject.FindWithTag("AiCar3").transform;
            }
            else
            {
                lerpCamera.instance.l_cam3.SetActive(true);
            }
        }
        else
        {
            RCC_Camera.instance.playerCar = GameObject.FindWithTag("Player").transform;
        }

    }


    /// <summary>
    /// Stores IsNext as 1 before leaving, then follows the same exit path as Home.
    /// </summary>
    public void next()
    {
        PlayerPrefs.SetInt("IsNext",1);
        Home();
    }

    /// <summary>
    /// Adds gems by place and by the tier of the active level. Levels[1] to [3] give 5, 3 and 2 for
    /// first, second and third; [4] to [8] give 7, 6 and 4; [9] to [12] give 9, 7 and 5; [13] to
    /// [16] give 12, 9 and 6; [17] to [20] give 18, 15 and 10. For example, second place with
    /// Levels[5] active adds 6 gems. Levels[0] matches no tier and gives nothing.
    /// </summary>
    public void rewardsOnComplete()
    {
        if (Levels[1].activeSelf || Levels[2].activeSelf || Levels[3].activeSelf)
        {
            if (wrongDirection.instance.pos == 1)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 5);
                gemsOnComplete.text = "5";
            }
            else if (wrongDirection.instance.pos == 2)
            {

                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 3);
                gemsOnComplete.text = "3";
            }
            else if (wrongDirection.instance.pos == 3)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 2);
                gemsOnComplete.text = "2";
            }
        }
        else if (Levels[4].activeSelf || Levels[5].activeSelf || Levels[6].activeSelf || Levels[7].activeSelf || Levels[8].activeSelf)
        {
            if (wrongDirection.instance.pos == 1)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 7);
                gemsOnComplete.text = "7";
            }
            else if (wrongDirection.instance.pos == 2)
            {

                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 6);
                gemsOnComplete.text = "6";
            }
            else if (wrongDirection.instance.pos == 3)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 4);
                gemsOnComplete.text = "4";
            }
        }
        else if (Levels[9].activeSelf || Levels[10].activeSelf || Levels[11].activeSelf || Levels[12].activeSelf)
        {
            if (wrongDirection.instance.pos == 1)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 9);
                gemsOnComplete.text = "9";
            }
            else if (wrongDirection.instance.pos == 2)
            {

                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 7);
                gemsOnComplete.text = "7";
            }
            else if (wrongDirection.instance.pos == 3)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 5);
                gemsOnComplete.text = "5";
            }
        }
        else if (Levels[13].activeSelf || Levels[14].activeSelf || Levels[15].activeSelf || Levels[16].activeSelf)
        {
            if (wrongDirection.instance.pos == 1)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 12);
                gemsOnComplete.text = "12";
            }
            else if (wrongDirection.instance.pos == 2)
            {

                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 9);
                gemsOnComplete.text = "9";
            }
            else if (wrongDirection.instance.pos == 3)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 6);
                gemsOnComplete.text = "6";
            }
        }
        else if (Levels[17].activeSelf || Levels[18].activeSelf || Levels[19].activeSelf || Levels[20].activeSelf)
        {
            if (wrongDirection.instance.pos == 1)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 18);
                gemsOnComplete.text = "18";
            }
            else if (wrongDirection.instance.pos == 2)
            {

                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 15);
                gemsOnComplete.text = "15";
            }
            else if (wrongDirection.instance.pos == 3)
            {
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 10);
                gemsOnComplete.text = "10";
            }
        }

        // At saved levels values of 6, 11 and 16, the stage gates are evaluated here, so the flags
        // are set before Level_complete reads them right after this call returns.
        if (PlayerPrefs.GetInt("levels") == 6 || PlayerPrefs.GetInt("levels") == 11 || PlayerPrefs.GetInt("levels") == 16)
        {
            checkStage();
        }

    }

    /// <summary>
    /// Refreshes star and crown totals, then sets a stage flag when the saved levels value sits on
    /// a boundary and both totals meet its threshold. Value 6 needs 13 stars and 9 crowns, 11 needs
    /// 26 and 20, and 16 needs 40 and 34. Nothing in this class sets these flags back to false.
    /// </summary>
    public void checkStage()
    {
        MenuManager.instance.totalStarOnleveComplete();
        MenuManager.instance.totalCrownOnleveComplete();

        

        if (PlayerPrefs.GetInt("levels") == 6 && MenuManager.instance.total_stars >= 13 && MenuManager.instance.total_crowns >= 9)
        {
            stage2 = true;
            
        }
        if (PlayerPrefs.GetInt("levels") == 11 && MenuManager.instance.total_stars >= 26 && MenuManager.instance.total_crowns >= 20)
        {
            stage3 = true;
            
        }
        if (PlayerPrefs.GetInt("levels") == 16 && MenuManager.instance.total_stars >=40 && MenuManager.instance.total_crowns >= 34)
        {
            stage4 = true;
            
        }
    }

    /// <summary>
    /// Uses the same star and crown thresholds as checkStage, but checks them when the saved levels
    /// value is 5, 10 or 15 instead of 6, 11 or 16.
    /// </summary>
    public void checkStageFirst()
    {
        MenuManager.instance.totalStarOnleveComplete();
        MenuManager.instance.totalCrownOnleveComplete();


        if (PlayerPrefs.GetInt("levels") == 5 && MenuManager.instance.total_stars >= 13 && MenuManager.instance.total_crowns >= 9)
        {
            stage2 = true;
        }
        if (PlayerPrefs.GetInt("levels") == 10 && MenuManager.instance.total_stars >= 26 && MenuManager.instance.total_crowns >= 20)
        {
            stage3 = true;
        }
        if (PlayerPrefs.GetInt("levels") == 15 && MenuManager.instance.total_stars >= 40 && MenuManager.instance.total_crowns >= 34)
        {
            stage4 = true;
        }
    }

    /// <summary>
    /// Called by name through Invoke eight seconds after Level_complete; it shows an interstitial
    /// only when ad flag 3 is on.
    /// </summary>
    void adsOnComplete()
    {

        if (AdsManager.instance._BoleanValues[3].value) {

            AdsManager.instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Acts only when isComplete is true, so it must run after LateUpdate sets that flag. A place
    /// of 1 to 3 grants gems and may advance the level. Any other place grants 100 cash and 1 gem
    /// and opens the upgrade panel after ten seconds. Both paths then hide the HUD and fill in the
    /// place display.
    /// </summary>
    public void Level_complete()

    {
        AdsManager.instance.LogEvent("Level Complete screen open");
        if (isComplete)
        {

            Invoke("adsOnComplete",8f);

            if (wrongDirection.instance.pos == 1 || wrongDirection.instance.pos == 2 || wrongDirection.instance.pos == 3)
            {
                finished.SetActive(true);
                rewardsOnComplete();
                // On a boundary value of the saved levels count, play advances only when the
                // matching stage flag was set by checkStage. For example, levels 6 with 14 stars
                // and 9 crowns sets stage2, so currentLevel rises by one and is saved.
                if (PlayerPrefs.GetInt("levels") == 6 || PlayerPrefs.GetInt("levels") == 11 || PlayerPrefs.GetInt("levels") == 16)
                {
                    print("total stars are:" + MenuManager.instance.total_stars);
                    print("total crowns are:" + MenuManager.instance.total_crowns);
                    if (stage2 == true && PlayerPrefs.GetInt("levels") == 6)
                    {
                        print("stage 2" + stage2);
                        // A zero S_level entry for the current level also raises the saved levels
                        // count; in both branches currentLevel advances, is saved and retry is
                        // set.
                        if (PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel) == 0)
                        {
                            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);

                        }
                        else
                        {
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                        }
                    }
                    else if (stage3 == true && PlayerPrefs.GetInt("levels") == 11)
                    {
                        print("stage 3" + stage3);
                        if (PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel) == 0)
                        {
                            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);


                        }
                        else
                        {
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                        }
                    }
                    else if (stage4 == true && PlayerPrefs.GetInt("levels") == 16)
                    {
                        if (PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel) == 0)
                        {
                            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                        }
                        else
                        {
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                        }
                    }
                    else if (Levels[5].activeSelf || Levels[10].activeSelf || Levels[15].activeSelf)
                    {
                        print("check AAAA");
                    }
                    else
                    {
                        print("check BBBB");

                        retry = true;
                        LevelSelection.instance.currentLevel += 1;
                        PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                    }
                }
                else if (PlayerPrefs.GetInt("levels") == 5 || PlayerPrefs.GetInt("levels") == 10 || PlayerPrefs.GetInt("levels") == 15)
                {
                    checkStageFirst();
                    print("level 5check 1");
                    if (stage2 == true || stage3 == true || stage4 == true)
                    {
                        print("level 5check 2");
                        if (PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel) == 0)
                        {
                            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);

                        }
                        else
                        {
                            retry = true;
                            LevelSelection.instance.currentLevel += 1;
                            PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                        }
                    }
                    else
                    {
                        print("level 5check 4");
                        if (PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel) == 0)
                        {
                            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);

                        }
                        else
                        {
                            print("here");
                        }
                    }
                }
                else if (!Levels[20].activeSelf)
                {
                    print("else 1"+ PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel));

                    if (PlayerPrefs.GetInt("S_level" + LevelSelection.instance.currentLevel) == 0)
                    {
                        print("else 2");
                        PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
                        retry = true;
                        LevelSelection.instance.currentLevel += 1;
                        PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                    }
                    else
                    {
                        print("else 3");
                        retry = true;
                        LevelSelection.instance.currentLevel += 1;
                        PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                    }
                }
                else
                {
                    print("ohyeeeeeeeeeeeeeeee");
                    retry = true;
                    LevelSelection.instance.currentLevel = 1;
                    PlayerPrefs.SetInt("currentLevelis", LevelSelection.instance.currentLevel);
                }
                // Called only on the top-three path, after any level and progress changes above.
                wrongDirection.instance.stars_pref_save();
            }
            else
            {
                // Outside the top three, the race pays a flat 100 cash and 1 gem no matter which
                // level is running.
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 100);
                instance.cashOnComplete.text = "100";
                PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 1);
                gemsOnComplete.text = "1";
                // Invoke finds upgradePanel by name, so the panel opens ten seconds after the
                // result screen appears.
                Invoke("upgradePanel", 10f);
            }

            HUD.SetActive(false);
            instance.newGui.SetActive(false);

            // The place number is shown as is. Places 1 to 3 light the matching one of three
            // position images and use that sprite. Any other place hides all three, uses
            // positions_img[3] and switches the final panel to its alternate sprite, so
            // positions_img needs four entries.
            finishedPosition.text = wrongDirection.instance.pos.ToString();
            if (wrongDirection.instance.pos == 1)
            {
                position_images[0].SetActive(true);
                position_images[1].SetActive(false);
                position_images[2].SetActive(false);
                pos_img.GetComponent<Image>().sprite = positions_img[0];
            }
            else if (wrongDirection.instance.pos == 2)
            {
                position_images[0].SetActive(false);
                position_images[1].SetActive(true);
                position_images[2].SetActive(false);
                pos_img.GetComponent<Image>().sprite = positions_img[1];
            }
            else if (wrongDirection.instance.pos == 3)
            {
                position_images[0].SetActive(false);
                position_images[1].SetActive(false);
                position_images[2].SetActive(true);
                pos_img.GetComponent<Image>().sprite = positions_img[2];
            }
            else
            {
                position_final_completePanel.GetComponent<Image>().sprite = position_final_completePanel_img;
                position_images[0].SetActive(false);
                position_images[1].SetActive(false);
                position_images[2].SetActive(false);
                pos_img.GetComponent<Image>().sprite = positions_img[3];
                print("you fail");
            }
            
        }
        
        
    }

    /// <summary>
    /// Swaps the result panels for completePanel1; once it is active, the finish check in
    /// LateUpdate can no longer fire.
    /// </summary>
    public void complete_Panel()
    {
        finished.SetActive(false);
        finishedfail.SetActive(false);
        completePanel1.SetActive(true);
    }

    public void upgradePanel()
    {


        upgrade_panel.SetActive(true);


    }

    public void CloseupgradePanel()
    {
        upgrade_panel.SetActive(false);
    }

    /// <summary>
    /// Writes IsUpgradePanel as 1 before leaving, and Start clears it again at the next race.
    /// </summary>
    public void upgradeButton()
    {

        PlayerPrefs.SetInt("IsUpgradePanel", 1);
        upgrade_panel.SetActive(false);
        Home();
    }

    /// <summary>
    /// Second step of the home path: it shows the loading screen and a rectangle banner, then
    /// schedules Home_rewind once. The go_home guard keeps repeated Home presses from queuing more
    /// loads. The loading panel must be active, because LoadScene lets the Menu scene activate only
    /// while it is showing.
    /// </summary>
    void loading_on()
    {
        loading.SetActive(true);
        AdsManager.instance.ShowRectBanner();
        if (!go_home)
        {
            go_home = true;
            Invoke("Home_rewind", 0.2f);
        }
    }
    /// <summary>
    /// Restores normal time first, because Invoke counts scaled time: at the pause scale of
    /// 0.000001, a 0.1 second delay would last about 100,000 real seconds. This path skips Home's
    /// one-time bonus and the go_home guard.
    /// </summary>
    public void Home_pause()
    {
        Time.timeScale =1f;
        pausePanel.SetActive(false);
        loading.SetActive(true);
        Invoke("Home_rewind", 0.1f);
    }
    /// <summary>
    /// Rewinds all DOTween tweens, then waits 0.2 seconds before loading_on, which waits another
    /// 0.2 seconds before Home_rewind, so about 0.4 seconds of scaled time pass before the Menu
    /// load begins.
    /// </summary>
    public void Home()
    {
        DOTween.SmoothRewindAll();
        // The isSave flag makes this bonus happen at most once per install. The flag is set before
        // Save, so the grant and the flag are kept together.
        if (PlayerPrefs.GetInt("isSave") == 0) {
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1000);
            PlayerPrefs.SetInt("isSave", 1);
            PlayerPrefs.Save();
        }
        Invoke("loading_on", 0.2f);


    }

    /// <summary>
    /// Starts the Menu load, then shows an interstitial while it runs if ad flag 15 is on.
    /// </summary>
    void Home_rewind()
    {


        LoadButton();
        if (AdsManager.instance._BoleanValues[15].value) {

            AdsManager.instance.ShowInterstitial();
        }
    }
    /// <summary>
    /// Halves the effects and music volumes, zeroes the engine pitch, swaps the HUD for the pause
    /// panel and slows time. For example, a menuAudio of 0.8 gives 0.4 on every allAudios source
    /// until resume restores 0.8.
    /// </summary>
    public void pause()
    {
        AdsManager.instance.LogEvent("Pause Screen Open");
        onPauseObjectiveShow();
        for (int a = 0; a < allAudios.Length; a++)
        {

            allAudios[a].volume = PlayerPrefs.GetFloat("menuAudio") / 2;
        }
        gameplayMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("menuMusic") / 2;
        MoreMountains.HighroadEngine.CarBehaviour.instance._engineSoundPitch = 0;
        pausePanel.SetActive(true);
        newGui.SetActive(false);
        // A tiny nonzero scale is used rather than 0; resume and Home_pause set it back to 1, and
        // Retry does too.
        Time.timeScale = 0.000001f;
        isPause = true;

        if (AdsManager.instance._BoleanValues[14].value) {

            AdsManager.instance.ShowInterstitial();
        }
        AdsManager.instance.ShowBanner();

    }
    /// <summary>
    /// Restores volumes from the saved PlayerPrefs values rather than doubling the halved ones, so
    /// the levels applied are whatever is saved at that moment.
    /// </summary>
    public void resume()
    {
        AdsManager.instance.LogEvent("Resume Screen Open");
        for (int a = 0; a < allAudios.Length; a++)
        {

            allAudios[a].volume = PlayerPrefs.GetFloat("menuAudio");
        }
        Time.timeScale = 1;
        gameplayMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("menuMusic");
        MoreMountains.HighroadEngine.CarBehaviour.instance._engineSoundPitch = 1;
        newGui.SetActive(true);
        pausePanel.SetActive(false);
        isPause = false;
        AdsManager.instance.HideBanner();

    }

    public void Retry()
    {
        // Normal time is restored because Retry can be pressed from the paused state.
        Time.timeScale = 1;
        // Level_complete sets retry after it has already moved currentLevel forward. Stepping back
        // one here replays the race that just ended and not the next one; from the wrap to level 1,
        // that is the last level.
        if (retry == true)
        {
            LevelSelection.instance.currentLevel--;
            if (LevelSelection.instance.currentLevel == 0) LevelSelection.instance.currentLevel = Levels.Length;
        }
        SceneManager.LoadScene("after");
    }

    /// <summary>
    /// Opens the store listing for this app, built from its own bundle identifier.
    /// </summary>
    public void Rate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    /// <summary>
    /// Fills the three pause targets by the same level tiers as rewardsOnComplete. Levels[1] to [3]
    /// show 1300, 1400 and 1600; [4] to [8] show 1400, 1600 and 1800; [9] to [12] show 1600, 1700
    /// and 1900; [13] to [16] show 1200, 1400 and 1600; [17] to [20] show 1800, 1900 and 2400. With
    /// Levels[0] active the labels keep their current text.
    /// </summary>
    public void onPauseObjectiveShow() {
        if (instance.Levels[1].activeSelf || instance.Levels[2].activeSelf || instance.Levels[3].activeSelf)
        {
           DFPauseObj[0].text = "1300";
            DFPauseObj[1].text = "1400";
            DFPauseObj[2].text = "1600";
            

        }
        else if (instance.Levels[4].activeSelf || instance.Levels[5].activeSelf || instance.Levels[6].activeSelf || instance.Levels[7].activeSelf || instance.Levels[8].activeSelf)
        {
            DFPauseObj[0].text = "1400";
            DFPauseObj[1].text = "1600";
            DFPauseObj[2].text = "1800";

        }
        else if (instance.Levels[9].activeSelf || instance.Levels[10].activeSelf || instance.Levels[11].activeSelf || instance.Levels[12].activeSelf)
        {
            DFPauseObj[0].text = "1600";
            DFPauseObj[1].text = "1700";
            DFPauseObj[2].text = "1900";

        }
        else if (instance.Levels[13].activeSelf || instance.Levels[14].activeSelf || instance.Levels[15].activeSelf || instance.Levels[16].activeSelf)
        {
            DFPauseObj[0].text = "1200";
            DFPauseObj[1].text = "1400";
            DFPauseObj[2].text = "1600";

        }
        else if (instance.Levels[17].activeSelf || instance.Levels[18].activeSelf || instance.Levels[19].activeSelf || instance.Levels[20].activeSelf)
        {
            DFPauseObj[0].text = "1800";
            DFPauseObj[1].text = "1900";
            DFPauseObj[2].text = "2400";

        }

        // Random.Range(0, 2) yields 0 or 1, and moreGameslinks uses the same value later, so the
        // page it opens matches the banner shown.
        moreRandom = Random.Range(0,2);
        moreGames.GetComponent<Image>().sprite = moreGamesBanners[moreRandom];
    }

    /// <summary>
    /// Opens one of two store pages chosen by moreRandom; before onPauseObjectiveShow has run,
    /// moreRandom is 0.
    /// </summary>
    public void moreGameslinks() {

        if (moreRandom == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
        }
        else if (moreRandom == 0)
        {
           Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gametwo");
        }
        
    }

    public void respawnFunc()
    {
        wrongDirection.instance.respawnCarPostion();

    }

    /// <summary>
    /// Each press moves to the next of three fixed camera presets: distance 19 and height 14, then
    /// 17 and 9, then 25 and 20. After the third preset the counter returns to 0, so the fourth
    /// press gives the first preset again.
    /// </summary>
    public void camChanger()
    {
        cam++;
        if (cam == 1)
        {


            RCC_Camera.instance.distance = 19f;
            RCC_Camera.instance.height = 14f;
            RCC_Camera.instance.cameraMode = RCC_Camera.CameraMode.FIXED;
        }
        if (cam == 2)
        {


            RCC_Camera.instance.distance = 17f;
            RCC_Camera.instance.height = 9f;
            RCC_Camera.instance.cameraMode = RCC_Camera.CameraMode.FIXED;
        }
        if (cam == 3)
        {


            RCC_Camera.instance.distance = 25f;
            RCC_Camera.instance.height = 20f;
            RCC_Camera.instance.cameraMode = RCC_Camera.CameraMode.FIXED;
            cam = 0;
        }
    }
	

    /// <summary>
    /// The coroutine runs on this component, so it stops if this object is disabled or destroyed
    /// before the load finishes.
    /// </summary>
    public void LoadButton()
    {
        StartCoroutine(LoadScene());
    }
    /// <summary>
    /// Waits one frame, then loads Menu in the background with activation held back; while
    /// activation is held, progress stops at 0.9.
    /// </summary>
    IEnumerator LoadScene()
    {
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Menu");
        asyncOperation.allowSceneActivation = false;
        Debug.Log("Pro :" + asyncOperation.progress);
        while (!asyncOperation.isDone)
        {
            // Progress is shown as a percentage rounded to two places; a progress of 0.4567 shows
            // as Loading: 45.67%.
            m_Text.text = "Loading: " + System.Math.Round(asyncOperation.progress * 100f, 2) + "%";

            
            // Activation is released 0.1 seconds after progress reaches 0.9, and only while the
            // loading panel is showing. If the panel is hidden, the loop keeps waiting frame by
            // frame.
            if (asyncOperation.progress >= 0.9f && loading.activeSelf)
            {
                m_Text.text = "Loading: " + Mathf.Round(asyncOperation.progress * 100) + "%";
                yield return new WaitForSeconds(0.1f);
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }




    }



    /// <summary>
    /// These three methods play onlevelCompleteAudios entries 0, 1 and 2 for the star, crown and
    /// tick sounds.
    /// </summary>
    public void starHitAudio() {
        onlevelCompleteAudios[0].Play();
    }
    public void crownHitAudio()
    {
        onlevelCompleteAudios[1].Play();

    }
    public void tickHitAudio()
    {
        onlevelCompleteAudios[2].Play();

    }



}
