/*
 * Acts as a loading screen. On start it sets every entry of AdsManager's _BoleanValues to true,
 * logs an event and starts a coroutine that loads the "Menu" scene in the background while m_Text
 * shows the percentage. A separate public method opens the achievements UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AA : MonoBehaviour {
    public Text m_Text;
    // Use this for initialization
    void Start () {

        for (int i = 0; i < AdsManager.instance._BoleanValues.Length; i++)
        {
            AdsManager.instance._BoleanValues[i].value = true;
        }

        AdsManager.instance.LogEvent("Starting Loading Scene");


        print("score is: " + PlayerPrefs.GetInt("cash"));
        StartCoroutine(LoadScene());
    }


    IEnumerator LoadScene()
    {
        // Waiting one frame lets Start return before the load begins.
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Menu");
        // With activation held back, progress stops at 0.9 and isDone stays false, so the 0.9
        // check below is what ends the loop.
        asyncOperation.allowSceneActivation = false;
        Debug.Log("Pro :" + asyncOperation.progress);
        //When the load is still in progress, output the Text
        while (!asyncOperation.isDone)
        {


            m_Text.text = "Loading: "+Mathf.Round(asyncOperation.progress * 100) + "%";


            // Check if the load has finished
            if (asyncOperation.progress >= 0.9f)
            {

                m_Text.text = "Loading: " + asyncOperation.progress * 100 + "%";

                yield return new WaitForSeconds(0.1f);
                // After the 0.1 second pause the scene may activate, and the loop keeps yielding
                // until isDone turns true.
                asyncOperation.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    public void show_acheivments()
    {
        PlayGamesScript.ShowAchievementsUI();
    }
}
