using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScrollerGame;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game scene as the example does, with its own data folder (and saved progress when
/// given), runs the example's commands and records what the game prints.
/// </summary>
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    public readonly string dataPath;

    public Play(string savedPrefs = null, string dataPath = null, Action beforeStart = null)
    {
        this.dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", this.dataPath);
        if (savedPrefs != null)
        {
            Directory.CreateDirectory(this.dataPath);
            File.WriteAllText(Path.Combine(this.dataPath, "PlayerPrefs.json"), savedPrefs);
        }
        Console.SetOut(output);
        Scenes.Game();
        if (beforeStart != null) beforeStart();
        Host.Run(1);
    }

    /// <summary>A later launch, past the intro video and the tutorial, with progress saved.</summary>
    public static Play Launched(int nowLevel = 0)
    {
        return new Play("{\"videoDone\":\"true\",\"tutorial\":\"true\",\"nowLevel\":" + nowLevel + "}");
    }

    /// <summary>Runs the commands and gives what the game printed meanwhile.</summary>
    public string Do(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (string command in commands) Host.Command(command);
        return output.ToString().Substring(from);
    }

    /// <summary>All the game printed since it started.</summary>
    public string Printed { get { return output.ToString(); } }

    public string Screen { get { return Host.ShowScreen(); } }

    /// <summary>The level menu's rows, in order.</summary>
    public static List<CellViewRow> Rows()
    {
        return MultipleCell.Instance.scroller.transform.Cast<Transform>().Select(row => row.GetComponent<CellViewRow>()).ToList();
    }

    public static CubeCell Cell(string name) { return GameObject.Find(name).GetComponent<CubeCell>(); }

    /// <summary>Opens level N from the level menu and waits for the door.</summary>
    public void Open(int level)
    {
        Do("click Menu", "click Levels", "click " + NumberToRome.translate(level), "wait 3");
    }

    /// <summary>The taps that paint one path: its start, then open cells through neighbours to its end, around cells painted another colour.</summary>
    public static List<string> Route(List<string> path)
    {
        CubeCell start = Cell(path[1]), end = Cell(path[2]);
        var previous = new Dictionary<CubeCell, CubeCell> { { start, null } };
        var queue = new Queue<CubeCell>(new[] { start });
        while (queue.Count > 0)
        {
            CubeCell cell = queue.Dequeue();
            foreach (CubeCell next in cell.neighborCubeCell)
                if (!previous.ContainsKey(next) && ((next.type == "open" && (next.downColor == "" || next.downColor == path[0])) || next == end))
                {
                    previous[next] = cell;
                    queue.Enqueue(next);
                }
        }
        var taps = new List<string>();
        for (CubeCell c = previous[end]; c != null; c = previous[c]) taps.Insert(0, c.name);
        return taps;
    }

    /// <summary>Paints every path of the level that shows, as a player does.</summary>
    public void Solve()
    {
        foreach (List<string> path in GameLoop.Instance.path.ToList())
            Do(Route(path).Select(name => "tap " + name).ToArray());
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.errors);
    }
}
