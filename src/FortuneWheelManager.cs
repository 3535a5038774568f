/*
 * Runs a prize wheel with a coin price per spin. TurnWheel charges the spin and picks a random
 * final angle, and Update then eases the Circle toward it over ten seconds while flashing two
 * lights. When the spin ends, the remainder of that angle goes into _startAngle. GiveAwardByAngle
 * maps it to a prize and shows a win panel, and closing that panel pays out any coins or gems
 * through GiveAwardByAngleAfterClickonAcceptReward. Cash, gems and the state of each car-part
 * level live in PlayerPrefs, and the coin label rolls between the old and new totals.
 */
using System.Collections;
using System.Collections.Generic;
using CarRacingMegaRamp;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FortuneWheelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the last instance that ran Start; other scripts reach the wheel through it.
    /// </summary>
    public static FortuneWheelManager instance;
    public GameObject nedel;
    public GameObject coinsMove, dimondsMove;
    public GameObject selector;
    public GameObject light1, light2;

    /// <summary>
    /// True only while Update is moving the wheel; it is set by TurnWheel and cleared on the frame
    /// the spin ends.
    /// </summary>
    private bool _isStarted;
    private float[] _sectorsAngles;
    /// <summary>
    /// Target rotation for the current spin, always negative so the wheel turns one way: five full
    /// turns plus one sector angle.
    /// </summary>
    private float _finalAngle;
    /// <summary>
    /// Holds two things: where the next spin's lerp starts and, after a spin, the key the two
    /// reward switches match on. It is one of 0, -24, -48 … -336.
    /// </summary>
    private float _startAngle = 0;
    /// <summary>
    /// Seconds since the spin began, capped at maxLerpRotationTime (10) when the spin finishes.
    /// </summary>
    private float _currentLerpRotationTime;
    public Button TurnButton;
    public GameObject Circle;
    public Text CoinsDeltaText;
    public Text CurrentCoinsText;
    public int CurrentCoinsAmount;

    /// <summary>
    /// Start value for the rolling coin counter in UpdateCoinsAmount; it is set to
    /// CurrentCoinsAmount once each roll ends.
    /// </summary>
    public int PreviousCoinsAmount;
    /// <summary>
    /// Locks the turn button and drives the light flashing; it stays true from TurnWheel until the
    /// spin ends.
    /// </summary>
    public bool isturn;

    float maxLerpRotationTime;

    public GameObject winPanel;
    public GameObject winPanelImage;
    public Sprite[] winpanelSprites;
    public Text winningText;
    public Text winCarpartName;
    /// <summary>
    /// Set by GiveAwardByAngle for coin or gem prizes and read by CloseWinPanel to decide whether
    /// to play an effect and pay out. Each flag is cleared as it is used.
    /// </summary>
    bool coinMove, dimondMove;
    public Text steer, turbo, engin, tier;
    // Start is called before the first frame update


    public AudioClip[] audioWinning;
    public AudioSource emptyAudio, winAudio;
    /// <summary>
    /// Reads the saved cash into both the current and previous amounts, so the counter starts still
    /// and shows the stored value.
    /// </summary>
    void Start()
    {
        instance = this;
        checkSpinnerText();
         CurrentCoinsAmount = PlayerPrefs.GetInt("cash");
        print("currentCash is:" + PlayerPrefs.GetInt("cash") + "current anount: " + CurrentCoinsAmount);
        PreviousCoinsAmount = CurrentCoinsAmount;
        CurrentCoinsText.text = CurrentCoinsAmount.ToString();
           
    }

    /// <summary>
    /// Rewinds every DOTween animation first and shows the panel half a second later, so the panel
    /// opens once the rewind has had time to play.
    /// </summary>
    public void ShowWinPanel()
    {
        DOTween.SmoothRewindAll();
        Invoke("ShowWinPanel_rewind", 0.5f);
    }
    void ShowWinPanel_rewind()
    {
        winPanel.SetActive(true);
    }
    /// <summary>
    /// Called when the player accepts the prize. If either flag is set, it plays that effect, pays
    /// out one second later and hides both effects after four seconds.
    /// </summary>
    public void CloseWinPanel()
    {
        winPanel.SetActive(false);
        if (coinMove == true)
        {
            coinsMove.SetActive(true);
            coinMove = false;
            // The payout reads _startAngle when it fires, which still holds the finished spin's
            // value because only the end of a spin changes it.
            Invoke("GiveAwardByAngleAfterClickonAcceptReward", 1f);
            Invoke("coins_dimonds_False", 4f);
        }
        if (dimondMove == true)
        {
            dimondsMove.SetActive(true);
            dimondMove = false;
            Invoke("GiveAwardByAngleAfterClickonAcceptReward", 1f);
            Invoke("coins_dimonds_False", 4f);
        }

        // Restarts the DOTween animations that ShowWinPanel rewound.
        DOTween.RestartAll();

    }

    public void coins_dimonds_False()
    {
        dimondsMove.SetActive(false);
        coinsMove.SetActive(false);
    }
    /// <summary>
    /// Pays the coin and gem prizes that GiveAwardByAngle only announced. The amounts match the
    /// panel texts, for example -48 pays 2000 coins and -312 pays 10 gems. Car-part and empty slots
    /// do nothing here, because GiveAwardByAngle has already handled them.
    /// </summary>
    void GiveAwardByAngleAfterClickonAcceptReward()
    {
        switch ((int)_startAngle)
        {
            case 0:
                break;
            case -336:
                break;
            case -312:
                RewardGems(10);
                break;
            case -288:
                RewardCoins(750);
                StartCoroutine(HideCoinsDelta());
                break;
            case -264:
                break;
            case -240:
                RewardGems(3);
                break;
            case -216:
                break;
            case -192:
                RewardCoins(1000);
                StartCoroutine(HideCoinsDelta());
                break;
            case -168:
                RewardGems(5);
                break;
            case -144:
                RewardCoins(550);
                StartCoroutine(HideCoinsDelta());
                break;
            case -120:
                break;
            case -96:
                RewardGems(2);
                break;
            case -72:
                break;
            case -48:
                RewardCoins(2000);
                StartCoroutine(HideCoinsDelta());
                break;
            case -24:
                RewardCoins(250);
                StartCoroutine(HideCoinsDelta());
                break;
            default:
                coinMove = true;
                RewardCoins(300);
                StartCoroutine(HideCoinsDelta());
                winAudio.clip = audioWinning[1];
                break;
        }
    }

/// <summary>
/// Coins charged per spin; spinnerRewaredVideoCallback grants 1000 before calling TurnWheel, so a
/// video spin costs nothing while this stays 1000.
/// </summary>
public int TurnCost=1000;
    /// <summary>
    /// Starts a spin when the player can pay and no spin is running; otherwise, without enough
    /// coins, it opens the out-of-coins panel. A second call during a spin does nothing, because
    /// isturn is still true.
    /// </summary>
    public void TurnWheel()
    {
        if (CurrentCoinsAmount >= TurnCost)
        {
            if(!isturn){
            GameObject.Find("turnWheel Sound")
                                .GetComponent<AudioSource>().Play();
        isturn = true;
        _currentLerpRotationTime = 0f;
        selector.SetActive(false);
        nedel.GetComponent<Animator>().enabled = true;
        // Fifteen sector angles, 24 degrees apart, so a full 360 is split into 15 slots that the
        // reward switches list one by one.
        _sectorsAngles = new[] { 24f, 48f, 72f, 96f, 120f, 144f, 168f, 192f, 216f, 240f, 264, 288, 312, 336, 360f };

        var fullCircles = 5;
        var randomFinalAngle = _sectorsAngles[UnityEngine.Random.Range(0, _sectorsAngles.Length)];
        // For example, a pick of 48 gives -(5·360 + 48) = -1848, and a pick of 360 gives -2160.
        _finalAngle = -(fullCircles * 360 + randomFinalAngle);
        _isStarted = true;

        PreviousCoinsAmount = CurrentCoinsAmount;
        // The coins are taken off at once, but they reach PlayerPrefs only through Update's save
        // on each spin frame.
        CurrentCoinsAmount -= TurnCost;
        CoinsDeltaText.text = "-" + TurnCost;


        CoinsDeltaText.gameObject.SetActive(true);
        StartCoroutine(HideCoinsDelta());
        StartCoroutine(UpdateCoinsAmount());
            }
        }
        else
        {
            GameObject.Find("turnWheel Sound")
                                .GetComponent<AudioSource>().Stop();
        // The counter text shows the stored count of rewarded-video spins read from PlayerPrefs.
        CoinsEndedPanel.SetActive(true);
        SpinnerRewardedVideoCounter.text=PlayerPrefs.GetInt("spinnerRewaredVideoCounter").ToString();
        }
    }

    public GameObject CoinsEndedPanel;

    public void coinsendpanelGOtoInapp()
    {
        CoinsEndedPanel.SetActive(false);
        MenuManager.instance.inappScrololerValue=1f;
        MenuManager.instance.inAppPanelFunc();
    }

    public void coinsendpanelClose()
    {
        CoinsEndedPanel.SetActive(false);
    }
    public bool watchSpinner;
    public Text SpinnerRewardedVideoCounter;
    /// <summary>
    /// Sets MenuManager's rewadedint to 2 before showing the ad. If no rewarded video is ready, it
    /// shows the not-available popup and resets the value to 0.
    /// </summary>
    public void watchRewardedVideoForSpinner()
    {
        MenuManager.instance.rewadedint=2;
        if (AdsManager.instance.isRewardedVideoAvailable()) {
                    AdsManager.instance.ShowRewardedVideoAd();
                }
            else {

                        MenuManager.instance.videoNotAvail.SetActive(true);

                        MenuManager.instance.rewadedint = 0;

                    }
    }
    /// <summary>
    /// Grants exactly one spin's cost and spins straight away; TurnWheel then sets
    /// PreviousCoinsAmount to the amount after the bonus, so the counter rolls down from there.
    /// </summary>
    public void spinnerRewaredVideoCallback()
    {
        CurrentCoinsAmount+=1000;
        CoinsEndedPanel.SetActive(false);
        TurnWheel();
        MenuManager.instance.rewadedint=0;
    }
    /// <summary>
    /// Announces the prize for the stopped slot, 0.5 s after the spin ends. Coin and gem slots set
    /// a flag and open the win panel, and car-part slots unlock the next level and open it. Empty
    /// slots only play a sound and do not open the panel.
    /// </summary>
    void GiveAwardByAngle()
    {
        switch ((int)_startAngle)
        {
            case 0:
                // The label is read before carsEnginFunc overwrites it, so the panel shows the
                // part name from before the unlock; the turbo and tiers cases follow the same
                // order.
                winCarpartName.text = GameObject.Find("engin").GetComponent<Text>().text;
                carsEnginFunc();
                ShowWinPanel();
                winAudio.clip = audioWinning[4];

                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[0];
                winningText.text = "CONGRATULATION! YOU GOT ENGINE";
                break;
            case -336:
                // Empty slots (-336, -216, -120) open no panel, so CloseWinPanel and the payout
                // are never reached for them.
                emptyAudio.Play();
                winAudio.clip = audioWinning[3];
                winCarpartName.text = string.Empty;
                Empty();
                break;
            case -312:
                // Gem slots use sprite 4 and audio clip 2, and coin slots use sprite 5 and clip 1;
                // only the flag tells CloseWinPanel which effect to play.
                dimondMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[2];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[4];
                winningText.text = "CONGRATULATION! YOU GOT 10 GEM";
                break;
            case -288:
                coinMove = true;
                winCarpartName.text = string.Empty;
                winAudio.clip = audioWinning[1];
                ShowWinPanel();
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[5];
                winningText.text = "CONGRATULATION! YOU GOT 750 COINS";

                break;
            case -264:
                winCarpartName.text = GameObject.Find("turbo").GetComponent<Text>().text;
                carsTurboFunc();
                ShowWinPanel();
                winAudio.clip = audioWinning[0];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[1];
                winningText.text = "CONGRATULATION! YOU GOT TURBO";
                break;
            case -240:
                dimondMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[2];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[4];
                winningText.text = "CONGRATULATION! YOU GOT 3 GEMS";

                break;
            case -216:
                emptyAudio.Play();
                winAudio.clip = audioWinning[3];
                winCarpartName.text = string.Empty;
                Empty();
                break;
            case -192:

                coinMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[1];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[5];
                winningText.text = "CONGRATULATION! YOU GOT 1000 COINS";
                break;
            case -168:
                dimondMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[2];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[4];
                winningText.text = "CONGRATULATION! YOU GOT 5 GEMS";

                break;
            case -144:
                coinMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[1];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[5];
                winningText.text = "CONGRATULATION! YOU GOT 550 COINS";
                break;
            case -120:
                emptyAudio.Play();
                winAudio.clip = audioWinning[3];
                winCarpartName.text = string.Empty;
                Empty();
                break;
            case -96:
                dimondMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[2];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[4];
                winningText.text = "CONGRATULATION! YOU GOT 2 GEM";

                break;
            case -72:
                winCarpartName.text = GameObject.Find("tiers").GetComponent<Text>().text;
                carsTiersFuc();
                ShowWinPanel();
                winAudio.clip = audioWinning[4];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[3];
                winningText.text = "CONGRATULATION! YOU GOT TIERS";
                break;
            case -48:
                coinMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[1];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[5];
                winningText.text = "CONGRATULATION! YOU GOT 2000 COINS";
                break;
            case -24:
                coinMove = true;
                winCarpartName.text = string.Empty;
                ShowWinPanel();
                winAudio.clip = audioWinning[1];
                winPanelImage.GetComponent<Image>().sprite = winpanelSprites[5];
                winningText.text = "CONGRATULATION! YOU GOT 250 COINS";
                break;
            default:
                coinMove = true;
                
                winAudio.clip = audioWinning[1];
                break;
        }
    }

    public void selector_off()
    {
        selector.SetActive(false);
    }
    public void light1on()
    {
        light1.SetActive(true);
        light2.SetActive(false);
    }
    public void light2on()
    {
        light2.SetActive(true);
        light1.SetActive(false);
    }
    public void bothlighton()
    {
        light1.SetActive(true);
        light2.SetActive(true);
    }
    /// <summary>
    /// Update calls this 0.8 s later on every frame no spin is running, so the button comes back
    /// shortly after a spin.
    /// </summary>
    void button_on()
    {
        TurnButton.interactable = true;
        TurnButton.GetComponent<Image>().color = new Color(255f, 255f, 255f, 1f);
    }
    // Update is called once per frame
    void Update()
    {

        // Each frame of a spin schedules both light toggles a few milliseconds apart, which
        // switches the lights one after the other; the delays change between 4 s and 7 s into the
        // spin.
        if (isturn == true)
        {
            TurnButton.interactable = false;
            if (_currentLerpRotationTime <= 4f)
            {
                Invoke("light1on", 0.008f);
                Invoke("light2on", 0.006f);
            }
            if (_currentLerpRotationTime > 4f && _currentLerpRotationTime <= 7f)
            {
                Invoke("light1on", 0.01f);
                Invoke("light2on", 0.02f);
            }
            if (_currentLerpRotationTime > 7f)
            {
                Invoke("light1on", 0.008f);
                Invoke("light2on", 0.006f);
            }
        }
        else
        {
            // Scheduled on every frame while idle, so many calls queue up, each one only
            // re-enabling the button.
            Invoke("button_on", 0.8f);
        }
        // Runs every frame, so the part labels follow PlayerPrefs even when another script changes
        // a key.
        checkSpinnerText();

        // Everything below moves the wheel and runs only during a spin.
        if (!_isStarted) return;

        // Lerp only while we have more time to lerp
        maxLerpRotationTime = 10f;
        _currentLerpRotationTime += Time.deltaTime;
        // The spin ends once ten seconds have passed. The lerp below still runs on this frame with
        // t = 1, so the wheel lands exactly on _finalAngle.
        if (_currentLerpRotationTime > maxLerpRotationTime || Circle.transform.eulerAngles.z == _finalAngle)
        {
            _currentLerpRotationTime = maxLerpRotationTime;
            _isStarted = false;

            // C#'s % keeps the sign of the left side: -1848 % 360 = -48 and -2160 % 360 = 0. This
            // gives the slot key and lets the next spin start from the same visual angle.
            _startAngle = _finalAngle % 360;

            bothlighton();
            isturn = false;
            selector.SetActive(true);
            nedel.GetComponent<Animator>().enabled = false;
            // The delay lets the wheel settle on its final frame before the prize is announced.
            Invoke("GiveAwardByAngle", 0.5f);
            StartCoroutine(HideCoinsDelta());

        }
        float t = _currentLerpRotationTime / maxLerpRotationTime;

        // Use smoothing curve
        t = t * t * t * (t * (6f * t - 15f) + 10f);
        float angle = Mathf.Lerp(_startAngle, _finalAngle, t);
        Circle.transform.eulerAngles = new Vector3(0, 0, angle);
        // Saves the cash on every spin frame, including the final one, which is how the spin cost
        // deducted in TurnWheel is stored.
        PlayerPrefs.SetInt("cash", CurrentCoinsAmount);
    }

    /// <summary>
    /// Adds the coins, saves them and refreshes the main menu's cash label straight away, then
    /// shows "+N" and rolls the wheel's counter up from PreviousCoinsAmount.
    /// </summary>
    void RewardCoins(int awardCoins)
    {

        CurrentCoinsAmount += awardCoins;
        PlayerPrefs.SetInt("cash", CurrentCoinsAmount);
 MenuManager.instance.cash.text=PlayerPrefs.GetInt("cash").ToString();

        CoinsDeltaText.text = "+" + awardCoins;
        CoinsDeltaText.gameObject.SetActive(true);
        StartCoroutine(UpdateCoinsAmount());
    }
  /// <summary>
  /// Adds to the stored gem count only; no label is updated here.
  /// </summary>
  public  void RewardGems(int awardGems)
    {
        PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + awardGems);

    }

    /// <summary>
    /// Unlocks one engine level: it changes the first key from engin1 to engin7 that holds 1 into 2
    /// and writes a name to the "engin" label. If no key holds 1, nothing changes. The turbo, tiers
    /// and steering methods below follow the same pattern with their own keys and labels.
    /// </summary>
    public void carsEnginFunc()
    {
        if (PlayerPrefs.GetInt("engin1") == 1)
        {
            PlayerPrefs.SetInt("engin1", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Umbra";

        }
        else if (PlayerPrefs.GetInt("engin2") == 1)
        {
            PlayerPrefs.SetInt("engin2", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("engin3") == 1)
        {
            PlayerPrefs.SetInt("engin3", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Expedition";
        }
        else if (PlayerPrefs.GetInt("engin4") == 1)
        {
            PlayerPrefs.SetInt("engin4", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("engin5") == 1)
        {
            PlayerPrefs.SetInt("engin5", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("engin6") == 1)
        {
            PlayerPrefs.SetInt("engin6", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Buffalo";
        }
        else if (PlayerPrefs.GetInt("engin7") == 1)
        {
            PlayerPrefs.SetInt("engin7", 2);
            GameObject.Find("engin").GetComponent<Text>().text = "Already Opened";
        }
    }
    public void carsTurboFunc()
    {
        if (PlayerPrefs.GetInt("turbo1") == 1)
        {
            PlayerPrefs.SetInt("turbo1", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Umbra";

        }
        else if (PlayerPrefs.GetInt("turbo2") == 1)
        {
            PlayerPrefs.SetInt("turbo2", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Cosmos";

        }
        else if (PlayerPrefs.GetInt("turbo3") == 1)
        {
            PlayerPrefs.SetInt("turbo3", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Expedition";

        }
        else if (PlayerPrefs.GetInt("turbo4") == 1)
        {
            PlayerPrefs.SetInt("turbo4", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("turbo5") == 1)
        {
            PlayerPrefs.SetInt("turbo5", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("turbo6") == 1)
        {
            PlayerPrefs.SetInt("turbo6", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Buffalo";
        }
        else if (PlayerPrefs.GetInt("turbo7") == 1)
        {
            PlayerPrefs.SetInt("turbo7", 2);
            GameObject.Find("turbo").GetComponent<Text>().text = "Already Opened";
        }




    }
    public void carsTiersFuc()
    {
        if (PlayerPrefs.GetInt("tiers1") == 1)
        {
            PlayerPrefs.SetInt("tiers1", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Umbra";
        }
        else if (PlayerPrefs.GetInt("tiers2") == 1)
        {
            PlayerPrefs.SetInt("tiers2", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("tiers3") == 1)
        {
            PlayerPrefs.SetInt("tiers3", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Expedition";
        }
        else if (PlayerPrefs.GetInt("tiers4") == 1)
        {
            PlayerPrefs.SetInt("tiers4", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("tiers5") == 1)
        {
            PlayerPrefs.SetInt("tiers5", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("tiers6") == 1)
        {
            PlayerPrefs.SetInt("tiers6", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Buffalo";
        }
        else if (PlayerPrefs.GetInt("tiers7") == 1)
        {
            PlayerPrefs.SetInt("tiers7", 2);
            GameObject.Find("tiers").GetComponent<Text>().text = "Already Opened";
        }




    }



    public void carsSteerFunc()
    {
        if (PlayerPrefs.GetInt("steering1") == 1)
        {
            PlayerPrefs.SetInt("steering1", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Umbra";
        }
        else if (PlayerPrefs.GetInt("steering2") == 1)
        {
            PlayerPrefs.SetInt("steering2", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("steering3") == 1)
        {
            PlayerPrefs.SetInt("steering3", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Expedition";
        }
        else if (PlayerPrefs.GetInt("steering4") == 1)
        {
            PlayerPrefs.SetInt("steering4", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("steering5") == 1)
        {
            PlayerPrefs.SetInt("steering5", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("steering6") == 1)
        {
            PlayerPrefs.SetInt("steering6", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Buffalo";
        }
        else if (PlayerPrefs.GetInt("steering7") == 1)
        {
            PlayerPrefs.SetInt("steering7", 2);
            GameObject.Find("steering").GetComponent<Text>().text = "Already Opened";
        }
    }
    /// <summary>
    /// Empty slots call this and only print a message.
    /// </summary>
    public void Empty()
    {
        print("Emptyyyyyyy");
    }
    /// <summary>
    /// Hides the delta text one second after it was shown; each payout or spin starts its own copy.
    /// </summary>
    IEnumerator HideCoinsDelta()
    {
        yield return new WaitForSeconds(1);
        CoinsDeltaText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rolls the coin label from 70% of the way between the previous and current amounts up to the
    /// current amount in about 0.3 s. For example, 5000 → 4000 first shows floor(lerp(5000, 4000,
    /// 0.7)) = 4300 and ends on 4000.
    /// </summary>
    IEnumerator UpdateCoinsAmount()
    {
        float elapsedTime = 0.7f;
        while (elapsedTime < 1f)
        {
            CurrentCoinsText.text = Mathf.Floor(Mathf.Lerp(PreviousCoinsAmount, CurrentCoinsAmount, elapsedTime)).ToString();
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        PreviousCoinsAmount = CurrentCoinsAmount;
        CurrentCoinsText.text = CurrentCoinsAmount.ToString();
    }

    /// <summary>
    /// For each part type, shows the name of the first level whose key holds 1. A label keeps its
    /// old text when no key of that type holds 1. Level 1 maps to "Temper" here.
    /// </summary>
    public void checkSpinnerText()
    {
        #region steer
        if (PlayerPrefs.GetInt("steering1") == 1)
        {
            steer.text = "Temper";
        }
        else if (PlayerPrefs.GetInt("steering2") == 1)
        {
            steer.text = "Umbra";
        }
        else if (PlayerPrefs.GetInt("steering3") == 1)
        {
            steer.text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("steering4") == 1)
        {
            steer.text = "Expedition";
        }
        else if (PlayerPrefs.GetInt("steering5") == 1)
        {
            steer.text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("steering6") == 1)
        {
            steer.text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("steering7") == 1)
        {
            steer.text = "Buffalo";
        }

        #endregion
        #region engin
        if (PlayerPrefs.GetInt("engin1") == 1)
        {
            engin.text = "Temper";
        }
        else if (PlayerPrefs.GetInt("engin2") == 1)
        {
            engin.text = "Umbra";
        }
        else if (PlayerPrefs.GetInt("engin3") == 1)
        {
            engin.text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("engin4") == 1)
        {
            engin.text = "Expedition";
        }
        else if (PlayerPrefs.GetInt("engin5") == 1)
        {
            engin.text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("engin6") == 1)
        {
            engin.text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("engin7") == 1)
        {
            engin.text = "Buffalo";
        }
        #endregion
        #region turbo
        if (PlayerPrefs.GetInt("turbo1") == 1)
        {
            turbo.text = "Temper";
        }
        else if (PlayerPrefs.GetInt("turbo2") == 1)
        {
            turbo.text = "Umbra";
        }
        else if (PlayerPrefs.GetInt("turbo3") == 1)
        {
            turbo.text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("turbo4") == 1)
        {
            turbo.text = "Expedition";
        }
        else if (PlayerPrefs.GetInt("turbo5") == 1)
        {
            turbo.text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("turbo6") == 1)
        {
            turbo.text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("turbo7") == 1)
        {
            turbo.text = "Buffalo";
        }

        #endregion
        #region tier

        #region end
        if (PlayerPrefs.GetInt("tiers1") == 1)
        {
            tier.text = "Temper";

        }
        else if (PlayerPrefs.GetInt("tiers2") == 1)
        {
            tier.text = "Umbra";

        }
        else if (PlayerPrefs.GetInt("tiers3") == 1)
        {
            tier.text = "Cosmos";
        }
        else if (PlayerPrefs.GetInt("tiers4") == 1)
        {
            tier.text = "Expedition";

        }
        else if (PlayerPrefs.GetInt("tiers5") == 1)
        {
            tier.text = "Millenium";
        }
        else if (PlayerPrefs.GetInt("tiers6") == 1)
        {
            tier.text = "Majesty";
        }
        else if (PlayerPrefs.GetInt("tiers7") == 1)
        {
            tier.text = "Buffalo";
        }

        #endregion
        #endregion
    }
}
