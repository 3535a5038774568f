/*
 * Reads the on-screen steering buttons and runs a nitrous meter every frame. The four steering
 * methods set mobileSteering to -1, 0 or 1, and the two release methods also set lastReleasedSide.
 * NOS is called from Update and does nothing unless the HUD is active. While either NOS button is
 * pressed and NoS is above 5, it pushes the Player rigidbody forward, drains NoS and two UI fill
 * images, and zeroes NoSRegenerateTime. Otherwise it stops the booster effect and, while the car
 * drifts, refills NoS once the regenerate timer passes 0.02.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.HighroadEngine;
public class GamePlayController : MonoBehaviour
{
    #region singelton

    /// <summary>
    /// Assigned in Start, so other scripts read null until this object's Start has run.
    /// </summary>
    public static GamePlayController instance;

    #endregion

    public float turboBoost;
    int boosterPlaying = 0;

    public float mobileSteering;

    public int lastReleasedSide;
    /// <summary>
    /// Nitrous reserve. Boosting needs more than 5, and regeneration adds to it only while it is
    /// below 100.
    /// </summary>
    public float NoS = 100;
    float NoSConsumption = 25;
    float NoSRegenerateTime = 10;


    void Start()
    {
        lastReleasedSide = 0;
        instance = this;
        mobileSteering = 0;
    }
    void Update()
    {

        NOS();

    }
    public void steeringleftdown()
    {
        mobileSteering = -1;
    }

    public void steeringleftup()
    {
        mobileSteering = 0;
        // lastReleasedSide records which side was released last: 1 for left, 2 for right.
        lastReleasedSide = 1;
    }

    public void steeringrightdown()
    {
        mobileSteering = 1;
    }

    public void steeringrightup()
    {
        mobileSteering = 0;
        lastReleasedSide = 2;
    }

    void NOS()
    {
        if (gameplayManager.instance.HUD.activeSelf)
        {
            if (gameplayManager.instance.NOS.GetComponent<RCC_UIController>().pressing || gameplayManager.instance.NOS1.GetComponent<RCC_UIController>().pressing)
            {
                if (NoS > 5f)
                {
                    wrongDirection.instance.fx_nos_on();
                    // The boosterPlaying flag makes booster.Play start once per press instead of
                    // restarting every frame.
                    if (boosterPlaying == 0)
                    {
                        gameplayManager.instance.booster.Play();
                        boosterPlaying = 1;
                    }
                    if (LevelSelection.instance.currentLevel > 6)
                    {
                        // Levels above 6 push with 3270 instead of 1670, almost twice the thrust.
                        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 3270);                       
                    }
                    else
                    {
                        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 1670);
                    }
                    cameraEffectManager.instance.isBoostEffectOn=true;
                    // Drains 25 * 1.7 = 42.5 units per second, so a full 100 falls to the floor of
                    // 5 in about 2.2 seconds.
                    NoS -= NoSConsumption * Time.deltaTime * 1.7f;
                    GameObject.FindGameObjectWithTag("boostReduce").GetComponent<Image>().fillAmount -= Time.deltaTime / 2;
                    boosterSystem.instance.rightvar -= Time.deltaTime;

                    // When the reserve reaches the floor, the bar is set to nearly empty and the
                    // boost camera effect is turned off.
                    if (NoS <= 5f)
                    {
                        GameObject.Find("NOSREDUCE").GetComponent<Image>().fillAmount = 0.02f;
                        boosterSystem.instance.rightvar = 0;
                        cameraEffectManager.instance.isBoostEffectOn = false;
                    }
                    // Zeroing the timer delays refilling. The timer grows by deltaTime/4, so it
                    // passes 0.02 about 0.08 seconds after boosting stops.
                    NoSRegenerateTime = 0f;
                }
                else
                {
                    gameplayManager.instance.booster.Stop();
                    boosterPlaying = 0;
                    wrongDirection.instance.fx_nos_off();
                    if (NoS < 100 && NoSRegenerateTime > 0.02f && CarBehaviour.instance.Isdrifting)
                    {
                        // Refills 25 / 2 = 12.5 units per second while drifting, and the bar gains
                        // 12.5/80 of its fill per second.
                        NoS += NoSConsumption * Time.deltaTime / 2;
                        GameObject.Find("NOSREDUCE").GetComponent<Image>().fillAmount += (NoSConsumption * Time.deltaTime) / (2 * 80);
                    }
                    NoSRegenerateTime += Time.deltaTime / 4;
                }
            }
            else
            {
                gameplayManager.instance.booster.Stop();
                boosterPlaying = 0;
                wrongDirection.instance.fx_nos_off();

                if (NoS < 100 && NoSRegenerateTime > 0.02f && CarBehaviour.instance.Isdrifting)
                {
                    NoS += NoSConsumption * Time.deltaTime / 2;
                    GameObject.Find("NOSREDUCE").GetComponent<Image>().fillAmount += (NoSConsumption * Time.deltaTime) / (2 * 80);
                }
                NoSRegenerateTime += Time.deltaTime / 4;
            }




        }
    }
}
