/*
 * Runs the level-select menu. It seeds the progress preferences, enables level buttons from saved
 * progress and the star and crown totals, and steps from level choice to the objective panel to
 * loading the gameplay scene. A click on a level stores a 1-based currentLevel. That value later
 * picks objective child currentLevel-1 and is saved before loading. Each screen change first
 * rewinds all DOTween tweens, then uses Invoke to run the next step after a short delay so the
 * rewind can play. The purchase callbacks write unlock flags, currency and upgrade levels straight
 * to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	public static LevelSelection instance;

	[Header("Level Selection's objects")]
	[Space(5f)]
	public GameObject levels;

	/// <summary>
	/// Loading panel; LoadScene only lets the new scene activate while this panel is active.
	/// </summary>
	public GameObject loading;

	public GameObject selectorLevels;

	/// <summary>
	/// 1-based level chosen in the menu; Start resets it to 1.
	/// </summary>
	public int currentLevel;

	[Header("Texts and Buttons")]
	[Space(5f)]
	public Text m_Text;

	public Button[] btns;

	private bool isLoad;

	private void Awake()
    {
        instance = this;

		// Seeds both progress keys with 1 on first run, so levelstounlock has a level count to
		// read when Start calls it.
		if (!PlayerPrefs.HasKey("CurrentLevel"))
		{
			PlayerPrefs.SetInt("CurrentLevel", 1);
		}
		if (!PlayerPrefs.HasKey("levels"))
		{
			PlayerPrefs.SetInt("levels", 1);
		}
	}
	private void Start()
    {
		AdsManager.instance.HideRectBanner();
        print("levels preffff isss : " + PlayerPrefs.GetInt("levels"));
        currentLevel = 1;
		levelstounlock();
		// Child 6 is the first stage 2 level button; if it is already open the stage 2 achievement
		// is granted.
		if (levels.transform.GetChild(6).GetComponent<Button>().interactable)
		{
			UIScript.Instance.achievement_stage_2();
		}
    }

	/// <summary>
	/// Only sets buttons interactable and never disables them. The loop runs from child 0 to the
	/// saved levels count inclusive, so levels = 1 opens two buttons. Without the unlock-all flag,
	/// each group needs a star and crown total: children 6–10 need 13 and 9, 11–15 need 26 and 20,
	/// and 16–20 need 40 and 34. For example, levels = 8 with 15 stars and 10 crowns opens children
	/// 0–8 and calls the stage 2 achievement three times, once each for 6, 7 and 8.
	/// </summary>
	public void levelstounlock()
	{
		if(PlayerPrefs.GetInt("unlockAllLevels")==1)
		{
			// With the flag set, every child up to levels opens with no star check; after
			// unlockAllLevels_Callback that is children 0–20.
			for (int i = 0; i <= PlayerPrefs.GetInt("levels"); i++)
			{
				levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
			}
		}
		else
		{
			for (int i = 0; i <= PlayerPrefs.GetInt("levels"); i++)
			{
				if(i>= 0 && i <= 5)
				{
					levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
				}
				if (i >= 6 && i <= 10 && MenuManager.instance.total_stars >= 13 && MenuManager.instance.total_crowns >= 9)
				{
					levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
					UIScript.Instance.achievement_stage_2();
				}
				if (i >= 11 && i <= 15 && MenuManager.instance.total_stars >= 26 && MenuManager.instance.total_crowns >= 20)
				{
					levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
					UIScript.Instance.achievement_stage_3();
				}
				if (i >= 16 && i <= 20 && MenuManager.instance.total_stars >= 40 && MenuManager.instance.total_crowns >= 34)
				{
					levels.transform.GetChild(i).GetComponent<Button>().interactable = true;
					UIScript.Instance.achievement_stage_4();
				}
			}
		}
	}


	public void unlockAllLevels_Callback()
	{
		PlayerPrefs.SetInt("levels", 20);
		PlayerPrefs.SetInt("unlockAllLevels", 1);
		levelstounlock();
	}

	public void unlocAllCars_Callback()
	{
		// Sets the four upgrade keys of cars 1 to 7 to 2.
		for(int i = 1; i <= 7; i++)
        {
			PlayerPrefs.SetInt("engin"+i, 2);
			PlayerPrefs.SetInt("turbo" + i, 2);
			PlayerPrefs.SetInt("tiers" + i, 2);
			PlayerPrefs.SetInt("steering" + i, 2);
		}
	}

	public void unlockAllGame_Callback()
	{
		unlocAllCars_Callback();
		unlockAllLevels_Callback();
		// Adds to the stored balances rather than replacing them. Save then flushes every
		// preference written here and by the two callbacks above.
		PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash") + 45000);
		PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 200);
		PlayerPrefs.SetInt("Removeads", 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stops the Rotatewings component on the cars object and fixes the holder at 180° and the
	/// selected car, child car_counter, at -90° on Y. It then rewinds tweens and opens the
	/// objective 0.6 s later.
	/// </summary>
	public void nextToObjective()
	{
		print("car counter is:" + MenuManager.instance.car_counter);
		GameObject.Find("cars").GetComponent<Rotatewings>().enabled=false;
		GameObject.Find("cars").transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
		GameObject.Find("cars").transform.GetChild(MenuManager.instance.car_counter).transform.rotation =
			Quaternion.Euler(0, -90, 0);
		DOTween.SmoothRewindAll();
		Invoke("onlevelClickRewind", 0.6f );
	}

	public void OnClickLevel(int level)
	{
		currentLevel = level;
		// level is 1-based, so level 3 moves the selector onto child 2.
		selectorLevels.transform.position = levels.transform.GetChild(currentLevel - 1).transform.position;
	}
	void onlevelClickRewind()
    {
		AdsManager.instance.LogEvent("Objective of Selected level Screen Open");
		// The objective must be active before lapsSysteminObjective runs, because that method
		// reads the lap count from whichever objective child is active.
		GameObject.Find("Objectives").transform.GetChild(currentLevel-1).gameObject.SetActive(true);
		MenuManager.instance.levels.SetActive(false);
		lapsSysteminObjective();
		MenuManager.instance.totallLaps.SetActive(true);
		// The car name shown is the GameObject name of the selected car child.
		MenuManager.instance.CarName.GetComponent<Text>().text = MenuManager.instance.cars.transform.GetChild(MenuManager.instance.car_counter).gameObject.name;
		MenuManager.instance.CarName.SetActive(true);
		DOTween.RestartAll(true);
		if(AdsManager.instance._BoleanValues[13].value)
        {
			AdsManager.instance.ShowInterstitial();
		}
	}

	/// <summary>
	/// Sets the lap label from the first active objective child among 0 to 20; level 5 activates
	/// child 4, which gives "4". If no child is active, the label keeps its old text.
	/// </summary>
	public void lapsSysteminObjective()
	{
		if(GameObject.Find("Objectives").transform.GetChild(0).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "1";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(1).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "3";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(2).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(3).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(4).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "4";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(5).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "3";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(6).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(7).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "3";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(8).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(9).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "3";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(10).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(11).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "3";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(12).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(13).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "3";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(14).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(15).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "2";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(16).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "4";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(17).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "5";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(18).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "6";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(19).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "7";
		}
		else if (GameObject.Find("Objectives").transform.GetChild(20).gameObject.activeSelf)
		{
			MenuManager.instance.totallLaps.GetComponent<Text>().text = "8";
		}
	}
	public void play()
	{
		// Saved under currentLevelis, a key separate from the CurrentLevel key seeded in Awake.
		PlayerPrefs.SetInt("currentLevelis", currentLevel);
		DOTween.SmoothRewindAll();
		Invoke("play_Rewind", 0.4f );
		
	}
	public void play_Rewind()
	{
		AdsManager.instance.LogEvent("Play Pressed to gameplay scene loading Screen open");
		print("loading is on");
		loading.SetActive(true);
		MenuManager.instance.totallLaps.SetActive(false);
		
		// The scene load starts 2 s after the loading panel appears, while the interstitial and
		// banner are requested right away.
		Invoke("loadGamePlay", 2f);
		if(AdsManager.instance._BoleanValues[2].value)
        {
			AdsManager.instance.ShowInterstitial();
		}
		AdsManager.instance.ShowBanner();
	}

	public void closeObjective()
	{
		DOTween.SmoothRewindAll();
		Invoke("close_objective_rewind", 0.4f );
	}
	void close_objective_rewind()
	{
		// Hides every objective child, so the next lapsSysteminObjective call sees only the one
		// activated for the next choice.
		for (int i = 0; i < GameObject.Find("Objectives").gameObject.transform.childCount; i++)
		{
			GameObject.Find("Objectives").transform.GetChild(i).gameObject.SetActive(false);
		}
		DOTween.RestartAll(true);
		MenuManager.instance.totallLaps.SetActive(false);
		MenuManager.instance.levels.SetActive(true);
	}

	public void loadGamePlay()
	{
		AdsManager.instance.ShowRectBanner();
		LoadButton();
	}


	public void LoadButton()
	{
		StartCoroutine(LoadScene());
	}

	/// <summary>
	/// While allowSceneActivation is false, Unity holds progress at 0.9. The loop shows 0.45 as
	/// "Loading: 45%". Once progress reaches 0.9 with the loading panel active, it waits 0.1 s and
	/// lets the scene switch; if the panel is inactive, it keeps waiting at 90%.
	/// </summary>
	IEnumerator LoadScene()
	{
		yield return null;

		// Inicializamos una variable async la cual es una instancia de la clase AsyncOperation, esta nos va permitir en un futuro activar la escena
		AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("after");
		// Agregamos como una nueva propiedad a la propiedad asyncOperation permitiendo saber cuando la misma pueda estar activa
		asyncOperation.allowSceneActivation = false;

		while (!asyncOperation.isDone)
		{
			//Mostramos el porcentaje de carga de la escena
			m_Text.text = "Loading: " + Mathf.Round(asyncOperation.progress * 100) + "%";

			// Preguntamos si la carga porcentual es mayor a 0.9 y preguntamos si el loader se encuentra activo, si esto se cumple esperamos una décima de segundo y activamos la escena
			if (asyncOperation.progress >= 0.9f && loading.activeSelf==true)
			{
				yield return new WaitForSeconds(0.1f);
				asyncOperation.allowSceneActivation = true;
			}

			//Retorno asyncrono
			yield return null;
		}
	}

	/// <summary>
	/// Runs every frame and hides the lap count and car name whenever the level list, menu,
	/// settings, store, profile or spinner panel is open.
	/// </summary>
	private void Update()
	{
        if (MenuManager.instance.levels.activeSelf==true || MenuManager.instance.menu.activeSelf==true || settings.instance.settingPanel.activeSelf==true || MenuManager.instance.inappPanel.activeSelf==true || profile_report.instance.profile_report_panel.activeSelf==true || dailyReward.instance.spinner_panel.activeSelf ==true)
        {
			MenuManager.instance.totallLaps.SetActive(false);
			MenuManager.instance.CarName.SetActive(false);
		}
	}
}
