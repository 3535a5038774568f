/*
 * Advances the control tutorial when this object stops overlapping colliders tagged
 * tutorialTrigger1 through tutorialTrigger5, which a private stage counter accepts strictly in
 * order. Each accepted zone highlights one control, dims and disables the others, shows the
 * matching focus object on tutorial and sets one tN flag. Update keeps the game at 0.04 time scale
 * while any flag is set, and tutorial's button handlers clear the flags and restore the controls.
 * After the fifth zone the counter returns to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial_triggers : MonoBehaviour {
    public static tutorial_triggers instance;
    /// <summary>
    /// t1 to t5 mark which tutorial step is waiting for its control to be pressed. Each step here
    /// sets its own flag and clears the lower-numbered ones, and tutorial clears a flag when its
    /// control is pressed.
    /// </summary>
    public bool t1;
    public bool t2;
    public bool t3;
    public bool t4;
    public bool t5;
    /// <summary>
    /// stage counts the zones accepted so far: at 0 it waits for tutorialTrigger1, at 1 for
    /// tutorialTrigger2, and so on up to 4, where it waits for tutorialTrigger5.
    /// </summary>
    int stage = 0;

    private void Start() {
        instance = this;
    }

    /// <summary>
    /// Zones reached in the wrong order are ignored, so leaving tutorialTrigger3 while stage is 1
    /// changes nothing. The checks are separate ifs, but an accepted step sets stage to the next
    /// value while each later if needs a different tag, so one exit advances at most one step.
    /// </summary>
    private void OnTriggerExit(Collider col) {
        if (col.gameObject.tag == "tutorialTrigger1" && stage == 0) {
            print("right triggggerrrrr");
            t1 = true;
            // Find returns only active objects, so ArrowLeft, ArrowRight, NOS, NOS1, CamChanger
            // and Respawn must all be active here.
            GameObject.Find("ArrowRight").GetComponent<Animator>().enabled = true;
            tutorial.instance.rightFocus.SetActive(true);
            // The highlighted control gets a full-alpha colour and the others get a colour with
            // alpha 0.2. The others are also set non-interactable, while the highlighted control
            // keeps its current state.
            GameObject.Find("ArrowRight").GetComponent<Image>().color = new Color(0.3372549f, 0.8352941f, 1f, 1f);
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS1").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("CamChanger").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("Respawn").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = false;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = false;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = false;
            // Moving to 1 means tutorialTrigger1 is ignored from now until the sequence ends.
            stage = 1;
        }
        if (col.gameObject.tag == "tutorialTrigger2" && stage == 1) {
            GameObject.Find("ArrowLeft").GetComponent<Animator>().enabled = true;
            tutorial.instance.leftFocus.SetActive(true);
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = new Color(0.3372549f, 0.8352941f, 1f, 1f);
            GameObject.Find("ArrowRight").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS1").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("CamChanger").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("Respawn").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            // Earlier flags are cleared here too, so a step passed without pressing its control no
            // longer holds the slowdown.
            t1 = false;
            t2 = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = false;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = false;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = false;
            stage = 2;
        }
        if (col.gameObject.tag == "tutorialTrigger3" && stage == 2) {
            // The booster step highlights two controls, NOS and NOS1, so both animators start and
            // neither control is disabled.
            GameObject.Find("NOS").GetComponent<Animator>().enabled = true;
            GameObject.Find("NOS1").GetComponent<Animator>().enabled = true;
            tutorial.instance.boosterFocus.SetActive(true);
            GameObject.Find("NOS").GetComponent<Image>().color = new Color(0.3372549f, 0.8352941f, 1f, 1f);
            GameObject.Find("NOS1").GetComponent<Image>().color = new Color(0.3372549f, 0.8352941f, 1f, 1f);
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("ArrowRight").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("CamChanger").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("Respawn").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            t1 = false;
            t2 = false;
            t3 = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = false;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = false;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = false;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = false;
            stage = 3;
        }
        if (col.gameObject.tag == "tutorialTrigger4" && stage == 3) {
            GameObject.Find("CamChanger").GetComponent<Animator>().enabled = true;
            tutorial.instance.camFocus.SetActive(true);
            GameObject.Find("CamChanger").GetComponent<Image>().color = new Color(0.3372549f, 0.8352941f, 1f, 1f);
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS1").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("ArrowRight").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("Respawn").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            t1 = false;
            t2 = false;
            t3 = false;
            t4 = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = false;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = false;
            GameObject.Find("Respawn").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = false;
            stage = 4;
        }
        if (col.gameObject.tag == "tutorialTrigger5" && stage == 4) {
            GameObject.Find("Respawn").GetComponent<Animator>().enabled = true;
            // Only this last zone is destroyed, so it cannot fire again; the earlier zones are not
            // destroyed here.
            Destroy(col.gameObject);
            tutorial.instance.respawnFocus.SetActive(true);
            GameObject.Find("Respawn").GetComponent<Image>().color = new Color(0.3372549f, 0.8352941f, 1f, 1f);
            GameObject.Find("ArrowLeft").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("NOS1").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("CamChanger").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            GameObject.Find("ArrowRight").GetComponent<Image>().color = new Color(86f, 213f, 255f, 0.2f);
            t1 = false;
            t2 = false;
            t3 = false;
            t4 = false;
            t5 = true;
            GameObject.Find("ArrowRight").GetComponent<Button>().interactable = false;
            GameObject.Find("ArrowLeft").GetComponent<Button>().interactable = false;
            GameObject.Find("CamChanger").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS").GetComponent<Button>().interactable = false;
            GameObject.Find("NOS1").GetComponent<Button>().interactable = false;
            // Returning to 0 lets tutorialTrigger1 start the sequence again on a later exit from
            // it.
            stage = 0;
        }
    }

    /// <summary>
    /// Runs every frame, so the slowdown is set again each frame while any flag is set, even if
    /// other code changes timeScale. Once all flags are false this leaves timeScale alone, and
    /// tutorial.Update restores it.
    /// </summary>
    private void Update() {
        if (t1 || t2 || t3 || t4 || t5) {
            Time.timeScale = 0.04f;
        }
    }
}
