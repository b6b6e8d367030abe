using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the host's part of Unity for the example level: reads lines of held inputs from standard
/// input, runs the frames and prints what the game shows.
/// </summary>
public static class Program
{
    const string Usage = "usage: a line of inputs held (left right up down jump fire esc enter r) and frames of 1/60 s to run, 10 by default";

    public static void Main()
    {
        Engine.levelBuilder = level =>
        {
            if (level != Level.Number)
                return;
            Level.Build();
            Console.WriteLine("level {0} built", level);
        };
        Engine.Load(Level.Number);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Input.ResetInputAxes();
            int frames = 10;
            bool known = true;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                int count;
                if (int.TryParse(word, out count))
                    frames = count;
                else if (!Hold(word))
                    known = false;
            }
            if (!known)
            {
                Console.WriteLine(Usage);
                continue;
            }
            Engine.Run(frames);
            Print(line);
        }
    }

    static bool Hold(string word)
    {
        switch (word)
        {
            case "left": Input.SetAxis("Horizontal", -1); return true;
            case "right": Input.SetAxis("Horizontal", 1); return true;
            case "up": Input.SetAxis("Vertical", 1); return true;
            case "down": Input.SetAxis("Vertical", -1); return true;
            case "jump": Input.SetButton("Jump", true); return true;
            case "fire": Input.SetButton("Fire1", true); return true;
            case "esc": Input.SetKey(KeyCode.Escape, true); return true;
            case "enter": Input.SetKey(KeyCode.Return, true); return true;
            case "r": Input.SetKey(KeyCode.R, true); return true;
        }
        return false;
    }

    static void Print(string line)
    {
        List<string> labels = GUI.labels.ConvertAll(label => label.text);
        Console.WriteLine("> {0}\n  labels: {1}", line, string.Join(" | ", labels));
        GameObject player = GameObject.FindWithTag("Player");
        if (player)
        {
            ManControllerScript man = player.GetComponent<ManControllerScript>();
            Console.WriteLine("  player at ({0:F2}, {1:F2}) haveGun={2} isDead={3}", player.transform.position.x, player.transform.position.y, man.haveGun, man.isDead);
        }
        List<string> stats = new List<string>();
        foreach (KeyValuePair<string, int> stat in SteamClient.stats)
            stats.Add(stat.Key + "=" + stat.Value);
        Console.WriteLine("  level {0}; achievements: {1}; stats: {2}", Application.loadedLevel, string.Join(", ", SteamClient.achievements), string.Join(", ", stats));
    }
}
