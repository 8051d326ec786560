// The host's part, as Unity would play it: builds the two scenes in code, then steps frames of
// 1/60 s from the commands read on standard input and prints the scene after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// One frame of play; Frames turns seconds into a count of these, and every Engine.Step here
    /// gets exactly this deltaTime.
    /// </summary>
    private const float FrameTime = 1f / 60f;
    /// <summary>
    /// Set each time the result scene is built; once that scene is cleared, its killed component
    /// compares equal to null, so click in the game scene presses nothing.
    /// </summary>
    private static ButtonManager button;

    public static void Main(string[] args)
    {
        // Decides whether Hold drives the left mouse button or a touch.
        Application.isEditor = args.Contains("--editor");
        Screen.width = 800;
        Engine.scenes["GameScene"] = BuildGameScene;
        Engine.scenes["ResultScene"] = BuildResultScene;
        // Only marks the scene: it is built inside the first Engine.Step, so the first command's
        // frames begin by filling an empty scene.
        SceneManager.LoadScene("GameScene");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped. A command missing its number, or with one float.Parse can't
            // read, throws and ends the program.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "hold":
                    Hold(float.Parse(words[1]), Frames(words[2]));
                    break;
                case "wait":
                    Play(Frames(words[1]));
                    break;
                case "click":
                    // As a UI button calls its handler; in the game scene there is none.
                    if (button != null)
                    {
                        button.OnButtonPressed();
                    }
                    Play(1);
                    break;
                default:
                    Console.Error.WriteLine("Commands: hold X SECONDS, wait SECONDS, click");
                    // continue rather than break, so an unknown command prints no scene.
                    continue;
            }
            Print(line);
        }
    }

    private static int Frames(string seconds)
    {
        // Rounds to the nearest whole frame: "0.5" gives 30, "0.01" gives 0.6 and so 1, and
        // anything under about 0.0083 gives 0.
        return (int)Math.Round(float.Parse(seconds) / FrameTime);
    }

    private static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    // Touches screen x (or presses the mouse there in the editor) for that many frames, then lets go.
    private static void Hold(float x, int frames)
    {
        Input.mousePosition = new Vector3(x, 0f, 0f);
        // In the editor the left button stays held for every frame; on a device it stays up and
        // touches carry the input instead.
        Input.mouseHeld[0] = Application.isEditor;
        for (int i = 0; i < frames; i++)
        {
            // The list is refilled each frame, so there is only ever one touch: Began on the first
            // frame and Stationary after.
            Input.touches.Clear();
            if (!Application.isEditor)
            {
                Input.touches.Add(new Touch { position = new Vector2(x, 0f), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
            }
            Engine.Step(FrameTime);
        }
        // Release comes after the last frame, so scripts see the button come up, or the touch
        // vanish, only in the next stepped frame.
        Input.mouseHeld[0] = false;
        Input.touches.Clear();
    }

    private static void Print(string command)
    {
        Console.WriteLine($"> {command} (time {Time.time:F2})");
        foreach (var o in Engine.objects)
        {
            // Objects without Text print no text; newlines become spaces to keep one object per
            // line.
            string text = o.GetComponent<Text>()?.text?.Replace('\n', ' ');
            // TrimEnd drops the trailing space left when there is no text.
            Console.WriteLine($"{o.name} {o.transform.position.x:F2} {o.transform.position.y:F2} {text}".TrimEnd());
        }
    }

    private static void BuildGameScene()
    {
        new GameObject("Background1").AddComponent<BackScroll>();
        var background2 = new GameObject("Background2");
        // 27 units to the right of Background1, which stays at x 0.
        background2.transform.position = new Vector3(27f, 0f, 0f);
        background2.AddComponent<BackScroll>();

        var player = new GameObject("Player");
        player.transform.position = new Vector3(-6f, 0f, 0f);
        player.AddComponent<PlayerController>();
        player.AddComponent<PlayerHit>();
        player.AddComponent<CircleCollider2D>();

        var scoreText = new GameObject("ScoreText").AddComponent<Text>();
        Engine.Set(new GameObject("ScoreManager").AddComponent<ScoreManager>(), "scoreText", scoreText);

        var spawner = new GameObject("Spawner").AddComponent<SpawnController>();
        // Each prefab is made with isPrefab true, so it stays out of Engine.objects and only its
        // Instantiate copies take part in frames.
        spawner.prefabSettings.Add(new PrefabSpawnSettings { prefab = Prefab("Enemy", "Enemy", false) });
        spawner.prefabSettings.Add(new PrefabSpawnSettings { prefab = Prefab("Floater", "Enemy", true) });
        spawner.prefabSettings.Add(new PrefabSpawnSettings { prefab = Prefab("Item", "Item", false) });
    }

    private static GameObject Prefab(string name, string tag, bool isfloater)
    {
        var prefab = new GameObject(name, true) { tag = tag };
        prefab.AddComponent<EnemyMove>().isfloater = isfloater;
        prefab.AddComponent<CircleCollider2D>();
        return prefab;
    }

    private static void BuildResultScene()
    {
        var result = new GameObject("Result").AddComponent<ResultManager>();
        Engine.Set(result, "currentScoreText", new GameObject("ScoreText").AddComponent<Text>());
        Engine.Set(result, "rankingTexts", Enumerable.Range(1, 3).Select(i => new GameObject("Rank" + i).AddComponent<Text>()).ToArray());
        button = new GameObject("Button").AddComponent<ButtonManager>();
        Engine.Set(button, "targetSceneName", "GameScene");
    }
}
