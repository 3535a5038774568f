// The start: does the Unity player's part and no more. It loads "Loading", then reads commands,
// one a line, from standard input (Commands), and prints what the game prints. It stops at the
// end of the input, on `quit`, or when the game quits (Application.Quit).
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Engine.sceneLoaded = name => Console.WriteLine("scene: " + name);
        // The loading screens write their progress into a Text named m_Text: shown as the scene goes.
        Engine.sceneUnloading = name =>
        {
            var text = GameObject.Find("m_Text");
            if (text) Console.WriteLine(text.GetComponent<UnityEngine.UI.Text>().text);
        };
        Scenes.Boot();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Commands.Execute(line)) break;
            }
            catch (Exception e)
            {
                // Script exceptions are caught and logged by the engine; this is anything else.
                Console.WriteLine("Exception in host: " + e);
            }
        }
        return 0;
    }
}
