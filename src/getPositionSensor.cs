/*
 * Mirrors race state every frame. Start caches the player's position component and the lap system
 * found by name, and Update copies the position into lastpos and the lap display text into
 * lapText.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class getPositionSensor : MonoBehaviour
{
	private player_pos_gui positionObject;

	private lap_script lap_scriptObject;

	public static getPositionSensor instance;

	private int interval = 3;

	public GameObject wrongDirectionText;

	public int lastpos;

	public Text lapText;

	public GameObject playerIs;

	private void Start()
    {
        instance = this;
        positionObject = playerIs.GetComponent<player_pos_gui>();
        lap_scriptObject = GameObject.Find("LapSystem").GetComponent<lap_script>();
    }

	private void Update()
    {
		lastpos = this.positionObject.positionn;
		lapText.text=lap_scriptObject.lapDisplay.text;
    }
}
