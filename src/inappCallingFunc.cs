/*
 * Routes store buttons to the matching purchase calls on the purchaser singleton, starts rewarded
 * videos for gems or coins, and shows or hides a popup container. Start shows the container with
 * child 3 when the isSave preference is nonzero.
 */
using UnityEngine;

public class inappCallingFunc : MonoBehaviour
{
	public static inappCallingFunc instance;

	public int IsGemsWatch;

	public GameObject popups;

	private void Start()
	{
        instance = this;

        if (PlayerPrefs.GetInt("isSave") == 0)
		{
			popups.SetActive(false);
		}
		else
		{
			popups.SetActive(true);
			popups.transform.GetChild(3).gameObject.SetActive(true);
		}
	}

	public void removeAds()
	{
		iap_purchaser.instance.P_removeads();
	}
	public void gemPack1()
	{
		iap_purchaser.instance.P_gempackone();
	}
	public void gemPack2()
	{
		iap_purchaser.instance.P_gempacktwo();
	}
	public void coinPack1()
	{
		iap_purchaser.instance.P_coinpackone();
	}
	public void coinPack2()
	{
		iap_purchaser.instance.P_coinpacktwo();
	}
	public void coisnOffer()
	{
		iap_purchaser.instance.P_coinsoffer();
	}
	public void madTruck()
	{
		iap_purchaser.instance.P_madtruck();
	}
	public void gemsOffer()
	{
		iap_purchaser.instance.P_gemsoffer();
	}
	public void unlockALlLevels()
	{
		iap_purchaser.instance.P_unlockalllevels();
	}
	public void unlockAllCars()
	{
		iap_purchaser.instance.P_unlockallcars();
	}
	public void unlockAllGame()
	{
		iap_purchaser.instance.P_unlockallgame();
	}


	public void gemsWatch()
	{
		// rewadedint records which reward this video is for (3 here, 4 for coins). Both watch
		// flags are cleared so neither is set while this video plays. If no video is available,
		// rewadedint goes back to 0.
		MenuManager.instance.rewadedint = 3;
		FortuneWheelManager.instance.watchSpinner = false;
		MenuManager.instance.watchSteering = false;
		if (AdsManager.instance.isRewardedVideoAvailable())
		{
			AdsManager.instance.ShowRewardedVideoAd();
		}
		else
		{
			MenuManager.instance.videoNotAvail.SetActive(true);
			MenuManager.instance.rewadedint=0;
		}
	}
	public void coinsWatch()
	{
		MenuManager.instance.rewadedint = 4;
		FortuneWheelManager.instance.watchSpinner = false;
		MenuManager.instance.watchSteering = false;
		if (AdsManager.instance.isRewardedVideoAvailable())
		{
			AdsManager.instance.ShowRewardedVideoAd();
		}
		else
		{
			MenuManager.instance.videoNotAvail.SetActive(true);
			MenuManager.instance.rewadedint=0;
		}
	}
	public void closePopups()
	{
		// The loop starts at 1, so child 0 stays active; the container itself is then hidden.
		for (int i = 1;i<this.popups.transform.childCount;i++)
		{
			this.popups.transform.GetChild(i).gameObject.SetActive(false);
		}
		popups.SetActive(false);
	}

	public void showPopups()
	{
		this.popups.SetActive(true);
		// The integer overload of Random.Range excludes its upper bound, so idx is 1 to 5. Popups
		// opened earlier stay active unless closePopups ran.
		int idx = Random.Range(1, 6);
		this.popups.transform.GetChild(idx).gameObject.SetActive(true);
	}

}
