using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the title scene through the engine stand-in, runs its frames, presses start as
/// a player would, and runs until the fade calls back and the next scene is loaded.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Host.Reset("title");
        var scene = TitleSceneSetup.Build();
        Host.Frames(60);

        Console.WriteLine("Scene: " + Host.SceneName);
        Show();

        Console.WriteLine("> tap " + scene.startButton.name);
        scene.startButton.onClick.Invoke();
        string before = Host.SceneName;
        bool loaded = Host.RunUntil(() => Host.SceneName != before || scene.continueWindow.activeSelf, 600);
        if (scene.continueWindow.activeSelf)
        {
            Console.WriteLine("Window shown: " + scene.continueWindow.name);
            Show();
        }
        else Console.WriteLine("Scene loaded: " + Host.SceneName);
        return loaded ? 0 : 1;
    }

    static void Show()
    {
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0))
            Console.WriteLine("  [" + text.transform.parent?.name + "/" + text.name + "] " + text.text.Replace("\n", " "));
        var fade = GameObject.Find("FadeCanvas").GetComponent<FadeUI>();
        Console.WriteLine("  fade cover: " + fade.Range.ToString("0.00") + ", language: " + (SystemScript.language == 0 ? "Japanese" : "English"));
    }
}
