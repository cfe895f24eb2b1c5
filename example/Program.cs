using System;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in: builds the opening scene, steps about four seconds of
/// frames and prints what is shown.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameRoot gameRoot = OpeningScene.Build();
        Host.Step(0.1f);
        Console.WriteLine("Intro: movie shown {0}, canvas shown {1}", gameRoot.moviePlayer.activeSelf, gameRoot.canvas.activeSelf);
        Host.Run(4f, 0.1f);
        Console.WriteLine("After the intro: canvas shown {0}, movie shown {1}", gameRoot.canvas.activeSelf, gameRoot.moviePlayer.activeSelf);

        Panel_HomePage home = UnityEngine.Object.FindObjectOfType<Panel_HomePage>();
        Panel_SelectLevel select = UnityEngine.Object.FindObjectOfType<Panel_SelectLevel>();
        Console.WriteLine("Top panel: {0}, alpha {1}", home.name, home.GetComponent<CanvasGroup>().alpha);
        Console.WriteLine("Level select: built, alpha {0}", select.GetComponent<CanvasGroup>().alpha);
        for (int i = 0; i < 8; i++)
        {
            Console.WriteLine("Level {0}: {1}", i + 1, LevelManager.levelStates[i]);
        }
        Console.WriteLine("Coins: {0}", UnityEngine.Object.FindObjectOfType<Gold>().Money);
    }
}
