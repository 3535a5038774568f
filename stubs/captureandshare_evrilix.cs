// Stand-in for the game's screenshot-and-share script. No renderer or share sheet here: taking a
// screenshot writes a log line and is counted in `captures`.
using UnityEngine;

public class captureandshare_evrilix : MonoBehaviour
{
    public static captureandshare_evrilix instance;

    public int captures;

    void Awake()
    {
        instance = this;
    }

    public void captureit_ramito()
    {
        captures++;
        Debug.Log("Screenshot taken (no renderer or share sheet here)");
    }
}
