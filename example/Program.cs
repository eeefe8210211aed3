using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part and no more. Registers the three scenes (built in code, as a
/// scene file would hold them), loads Gameplay and runs the stand-in engine's loop on the commands
/// read from standard input.
/// </summary>
static class Program
{
    static void Main()
    {
        SceneManager.AddScene("Gameplay", Gameplay.Build);
        SceneManager.AddScene("MusicMinigame", MusicScene.Build);
        SceneManager.AddScene("FlappyMinigame", FlappyScene.Build);
        SceneManager.LoadScene("Gameplay");
        Host.Run(Console.In);
    }
}
