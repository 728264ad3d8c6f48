// The host's part, not the game's: plays the scenes on the engine stand-in from commands typed on standard
// input (touch X Y, release, key Escape, click Class.Method, wait SECONDS) and prints the game's status.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Parsing and printing use the invariant culture, so "0.5" in a command and the numbers in
        // the status lines use a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Fill();
        // The optional first argument is the build index to start from, 0 (the menu) when absent;
        // Load queues the scene and ends a frame, so the scene is built and awoken before the
        // first command is read.
        Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Reading stops at end of input, or once the game sets Engine.quit, even if lines are
        // left.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line gives null and an unknown word matches no case, so both are skipped; a
            // known command with a missing or unparsable argument throws and ends the program.
            switch (words.FirstOrDefault())
            {
                case "touch":
                    // Touch and key only set input for the coming frames; nothing reacts until a
                    // wait runs them.
                    Engine.Touch(float.Parse(words[1]), float.Parse(words[2]));
                    break;
                case "release":
                    Engine.Release();
                    break;
                case "key":
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "wait":
                    // Wait runs whole frames of 1/60 s, rounded, so wait 1.5 runs 90 frames and
                    // wait 0.01 runs one; it is the only command that prints the status.
                    Engine.Run(float.Parse(words[1]));
                    Status();
                    break;
            }
        }
    }

    /// <summary>
    /// What a UI button does: calls the public method on the first active component of that class, and
    /// starts an IEnumerator that it returns as a coroutine on that component.
    /// </summary>
    public static void Click(string button)
    {
        string[] parts = button.Split('.');
        // Only components on active objects are searched, and the first whose class name matches
        // is used; no match, or a name without a dot, throws.
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == parts[0]);
        // The method is found by name and called with no arguments, so it must be public and
        // parameterless; StartCoroutine runs the returned routine up to its first yield at once.
        if (target.GetType().GetMethod(parts[1]).Invoke(target, null) is IEnumerator routine)
        {
            target.StartCoroutine(routine);
        }
    }

    static void Status()
    {
        // The path resolves only while Player and its Inner_Female child are both active, so in
        // the menu the player prints as none and dead as false.
        GameObject inner = GameObject.Find("Player/Inner_Female");
        string player = inner == null ? "none" : $"({inner.transform.position.x:0.##}, {inner.transform.position.y:0.##})";
        bool dead = inner != null && inner.GetComponent<PlayerMovement>().isDead;
        // This time is real time, which keeps counting while timeScale is 0, so paused frames
        // still advance it.
        Console.WriteLine($"scene={SceneManager.GetActiveScene().name} time={Engine.realtime:0.##} timeScale={Time.timeScale} player={player} red={UIManager.isRed} dead={dead}");
        Console.WriteLine("prefs " + string.Join(" ", new[] { "finshLevel", "deathNumber", "EndLessDeathNumber", "farthestDistance" }.Select(k => k + "=" + PlayerPrefs.GetInt(k))));
        List<string> names = new List<string>();
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            ActiveNames(canvas.transform, names);
        }
        Console.WriteLine("ui " + string.Join(" ", names));
        Console.WriteLine("text " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text.Replace("\n", "\\n"))));
        AudioSource music = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.isPlaying);
        Console.WriteLine($"music={(music == null ? "none" : music.clip.name)} clipboard={GUIUtility.systemCopyBuffer}");
    }

    /// <summary>
    /// Collects names depth first in child order, visiting a child's subtree right after the child.
    /// An inactive child hides its whole subtree, so an active PausePanel under an inactive
    /// PauseMenu is not listed.
    /// </summary>
    static void ActiveNames(Transform parent, List<string> names)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                names.Add(child.name);
                ActiveNames(child.transform, names);
            }
        }
    }
}
