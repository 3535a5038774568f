/*
 * Keeps a static point counter: each increment refreshes the points text, and a restart submits
 * the count to a leaderboard, then resets it to zero.
 */
using UnityEngine;

public class ManagerScript : MonoBehaviour
{
    public static ManagerScript Instance { get; private set; }
    public static int Counter { get; private set; }


    void Start()
    {
        Instance = this;
    }

    public void IncrementCounter()
    {
        Counter++;
        UIScript.Instance.UpdatePointsText();
    }

    public void RestartGame()
    {
        PlayGamesScript.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", Counter);
        Counter = 0;
        UIScript.Instance.UpdatePointsText();
    }
}
