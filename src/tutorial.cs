/*
 * Runs the control tutorial on the first level together with tutorial_triggers: when a trigger
 * highlights one on-screen control and sets its tN flag, pressing that control calls the matching
 * handler here. The handler hides the focus overlay, clears the flag, and restores every control
 * to white and interactable. Time.timeScale is held at 0.04 while panel1 is shown (here) or any
 * flag is set (in tutorial_triggers), and this Update sets it back to 1 once level 0 is active
 * with the panel closed and no flag set. p1_off hides panel1, which ends that first slowdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial : MonoBehaviour {
    public static tutorial instance;

    /// <summary>
    /// tutorial_triggers shows the focus objects one at a time and the handlers here hide them;
    /// each handler checks its own focus object, so a press counts only while that step is active.
    /// </summary>
    public GameObject panel1;
    public GameObject rightFocus;
    public GameObject leftFocus;
    public GameObject boosterFocus;
    public GameObject camFocus;
    public GameObject respawnFocus;
    public GameObject tutsTriggers;

    // Use this for initialization
    void Start() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {
        if (panel1.activeSelf) {
            Time.timeScale = 0.04f;
        }
        // Normal speed returns only when all five flags are false, so clearing one flag in a
        // handler lets the game resume on the next frame.
        if (gameplayManager.instance.Levels[0].activeSelf && !panel1.activeSelf && !tutorial_triggers.instance.t1 && !tutorial_triggers.instance.t2 && !tutorial_triggers.instance.t3 && !tutorial_triggers.instance.t4 && !tutorial_triggers.instance.t5) {
            print("HERE IS CONTROL");
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Does nothing unless level 0 is active and rightFocus is shown, so presses outside the
    /// right-arrow step are ignored; otherwise it ends the step by hiding the focus, clearing t1
    /// and stopping the arrow's animation.
    /// </summary>
    public void Right_side() {
        print("riigigggjgjjt");
        if (gameplayManager.instance.Levels[0].activeSelf && rightFocus.activeSelf) {
            rightFocus.SetActive(false);
            tutorial_triggers.instance.t1 = false;
            // GameObject.Find returns only active objects, so all six named controls must be
            // active in the scene when this runs, or GetComponent is called on null.
            GameObject.Find("ArrowRight").GetComponent<Animator>().enabled = false;
            // Every control goes back to white and interactable, undoing the dimming and disabling
            // that tutorial_triggers applied when the step began.
            GameObject.Find("ArrowRight").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS1").GetComponent<Image>().color = Color.white;
            GameObject.Find("CamChanger").GetComponent<Image>().color = Color.white;
            GameObject.Find("Respawn").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = true;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = true;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Works like Right_side for the left-arrow step: it is gated on leftFocus and clears t2.
    /// </summary>
    public void Left_side() {
        if (gameplayManager.instance.Levels[0].activeSelf && leftFocus.activeSelf) {
            GameObject.Find("ArrowLeft").GetComponent<Animator>().enabled = false;
            leftFocus.SetActive(false);
            tutorial_triggers.instance.t2 = false;
            GameObject.Find("ArrowRight").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS1").GetComponent<Image>().color = Color.white;
            GameObject.Find("CamChanger").GetComponent<Image>().color = Color.white;
            GameObject.Find("Respawn").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = true;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = true;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Booster step: it stops both the NOS and NOS1 animators because tutorial_triggers started
    /// both, and it clears t3.
    /// </summary>
    public void Booster() {
        if (gameplayManager.instance.Levels[0].activeSelf && boosterFocus.activeSelf) {
            GameObject.Find("NOS").GetComponent<Animator>().enabled = false;
            GameObject.Find("NOS1").GetComponent<Animator>().enabled = false;
            boosterFocus.SetActive(false);
            tutorial_triggers.instance.t3 = false;
            GameObject.Find("ArrowRight").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS1").GetComponent<Image>().color = Color.white;
            GameObject.Find("CamChanger").GetComponent<Image>().color = Color.white;
            GameObject.Find("Respawn").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = true;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = true;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Camera-switch step: it is gated on camFocus and clears t4.
    /// </summary>
    public void Cameras() {
        if (gameplayManager.instance.Levels[0].activeSelf && camFocus.activeSelf) {
            GameObject.Find("CamChanger").GetComponent<Animator>().enabled = false;
            camFocus.SetActive(false);
            tutorial_triggers.instance.t4 = false;
            GameObject.Find("ArrowRight").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS1").GetComponent<Image>().color = Color.white;
            GameObject.Find("CamChanger").GetComponent<Image>().color = Color.white;
            GameObject.Find("Respawn").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = true;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = true;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Last step: it is gated on respawnFocus and clears t5. After this no flag is set, so Update
    /// restores normal speed on level 0.
    /// </summary>
    public void respawn_button() {
        if (gameplayManager.instance.Levels[0].activeSelf && respawnFocus.activeSelf) {
            GameObject.Find("Respawn").GetComponent<Animator>().enabled = false;
            respawnFocus.SetActive(false);
            tutorial_triggers.instance.t5 = false;
            GameObject.Find("ArrowRight").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS").GetComponent<Image>().color = Color.white;
            GameObject.Find("NOS1").GetComponent<Image>().color = Color.white;
            GameObject.Find("CamChanger").GetComponent<Image>().color = Color.white;
            GameObject.Find("Respawn").GetComponent<Image>().color = Color.white;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS").GetComponent<Button>().interactable = true;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = true;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = true;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Hiding panel1 ends its slowdown; Update then resets timeScale to 1 when level 0 is active
    /// and no tutorial flag is set.
    /// </summary>
    public void p1_off() {
        panel1.SetActive(false);
    }
}
