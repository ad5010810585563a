// The start: does the engine's part and presses each typed button.
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Every public field of UIManager1 whose type is Transform counts as a dialog. BuildScene
    /// fills each one with its own GameObject, and OpenDialogs reads them back, so adding a
    /// Transform field to UIManager1 adds a dialog here without other changes.
    /// </summary>
    static readonly FieldInfo[] dialogs = typeof(UIManager1).GetFields().Where(field => field.FieldType == typeof(Transform)).ToArray();

    public static UIManager1 BuildScene()
    {
        var manager = new GameObject("UIManager").AddComponent<UIManager1>();
        manager.gameObject.AddComponent<AudioSource>();
        foreach (var field in dialogs)
        {
            var dialog = new GameObject(field.Name);
            // Dialogs start hidden, so OpenDialogs lists only those the manager has opened itself.
            dialog.SetActive(false);
            field.SetValue(manager, dialog.transform);
        }
        manager.nextButton = new GameObject("nextButton");
        manager.loadingSlider = new GameObject("loadingSlider").AddComponent<UnityEngine.UI.Image>();
        manager.gameWin = new AudioClip();
        manager.gameLose = new AudioClip();
        manager.stopAudios = new[] { new GameObject("music").AddComponent<AudioSource>(), new GameObject("gameSound").AddComponent<AudioSource>() };
        return manager;
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // The argument must be an exact RuntimePlatform name, such as Android. Any other text
            // makes Enum.Parse throw before the scene is built.
            Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        }
        var manager = BuildScene();
        // One frame runs Start, so the first printed state shows what Start opened.
        RunFrames(manager, 1);
        PrintState(manager);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ');
            // DeclaredOnly keeps inherited methods such as RunFrame from being pressed as buttons.
            // The remaining words become bool arguments, so "GameOverUI true" calls
            // GameOverUI(true). A word that is not true or false, or the wrong number of words,
            // throws.
            var handler = typeof(UIManager1).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (handler == null)
            {
                Console.WriteLine("No such button: " + line);
                continue;
            }
            handler.Invoke(manager, words.Skip(1).Select(word => (object)bool.Parse(word)).ToArray());
            // Twenty frames of 0.1 s are 2 s of game time at timeScale 1. At 0.001 they are only
            // 0.002 s, so pending Invoke calls wait.
            RunFrames(manager, 20);
            PrintState(manager);
        }
        // Prefs reach the file only when input ends, so progress carries to the next run only
        // then.
        PlayerPrefs.Save();
    }

    public static void RunFrames(UIManager1 manager, int count)
    {
        for (int frame = 0; frame < count; frame++)
        {
            manager.RunFrame(0.1f);
        }
    }

    public static string OpenDialogs(UIManager1 manager) =>
        string.Join(", ", dialogs.Where(field => ((Transform)field.GetValue(manager)).gameObject.activeSelf).Select(field => field.Name));

    static void PrintState(UIManager1 manager)
    {
        Console.WriteLine($"open: [{OpenDialogs(manager)}], next button {(manager.nextButton.activeSelf ? "shown" : "hidden")}, "
            + $"CurrentLevel {PlayerPrefs.GetInt("CurrentLevel")}, UnlockLevels {PlayerPrefs.GetInt("UnlockLevels")}, timeScale {Time.timeScale}, "
            + $"loading bar {manager.loadingSlider.fillAmount}, audios {(manager.stopAudios.All(audio => audio.enabled) ? "on" : "off")}");
    }
}
