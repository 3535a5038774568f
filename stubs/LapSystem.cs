// Stand-in for the race lap and position asset scripts (lap_script, player_pos_gui,
// Computer_Car_Script, position_sensor) and the AI waypoint mover (hoMove). No car moves here.
// Rules kept: a car counts a lap when it enters the object named "indicator" (these scripts sit
// after the car's other scripts, so the game's wrongDirection reads the lap before it is counted);
// the player's race position is the number of rival cars with more laps counted than the player;
// the player's script writes "Lap x/N" into the LapSystem's lapDisplay while x <= N and never
// overwrites "Finished"; positionn is the number of the last checkpoint ("1".."22") passed.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// On the object named "LapSystem".
public class lap_script : MonoBehaviour
{
    public Text lapDisplay;
    public int numberOfLaps;
}

// On the player's car.
public class player_pos_gui : MonoBehaviour
{
    public int positionn = 1;
    public int currentlap = 1;
    public int raceposition;
    public bool showgui = true;
    public Transform closest;
    public Texture[] PosTextures;

    lap_script lapSystem;

    void Update()
    {
        UpdateRacePosition();
        if (!closest)
        {
            GameObject checkpoint = GameObject.Find(positionn.ToString());
            if (checkpoint) closest = checkpoint.transform;
        }
        ShowLap();
    }

    void OnTriggerEnter(Collider other)
    {
        int checkpoint;
        if (int.TryParse(other.gameObject.name, out checkpoint) && checkpoint > 0)
        {
            positionn = checkpoint;
            closest = other.transform;
        }
        if (other.gameObject.name == "indicator")
        {
            currentlap++;
            UpdateRacePosition();
        }
    }

    // Rivals with more laps counted than the player are ahead of it.
    public void UpdateRacePosition()
    {
        int ahead = 0;
        foreach (Computer_Car_Script car in Computer_Car_Script.cars)
        {
            if (car && car.gameObject.activeInHierarchy && car.currentlap > currentlap) ahead++;
        }
        raceposition = ahead;
    }

    void ShowLap()
    {
        if (!lapSystem || !lapSystem.gameObject.activeInHierarchy)
        {
            GameObject found = GameObject.Find("LapSystem");
            lapSystem = found ? found.GetComponent<lap_script>() : null;
        }
        if (!lapSystem || !lapSystem.lapDisplay) return;
        if (lapSystem.lapDisplay.text == "Finished") return;
        if (currentlap <= lapSystem.numberOfLaps)
        {
            lapSystem.lapDisplay.text = "Lap " + currentlap + "/" + lapSystem.numberOfLaps;
        }
    }
}

// On each rival car (tagged AiCar1, AiCar2, AiCar3).
public class Computer_Car_Script : MonoBehaviour
{
    // Every rival that has woken; destroyed ones are dropped, inactive ones are skipped.
    public static List<Computer_Car_Script> cars = new List<Computer_Car_Script>();

    public int currentlap = 1;

    void Awake()
    {
        cars.RemoveAll(c => !c);
        if (!cars.Contains(this)) cars.Add(this);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "indicator")
        {
            currentlap++;
            GameObject player = GameObject.FindWithTag("Player");
            if (player)
            {
                player_pos_gui gui = player.GetComponent<player_pos_gui>();
                if (gui) gui.UpdateRacePosition();
            }
        }
    }
}

// On each checkpoint; the game reads its rotation through GetComponent("position_sensor").
public class position_sensor : MonoBehaviour
{
}

// The AI waypoint mover: no movement is simulated; Stop() only records that it was stopped.
public class hoMove : MonoBehaviour
{
    public bool stopped;

    public void Stop()
    {
        stopped = true;
    }
}
