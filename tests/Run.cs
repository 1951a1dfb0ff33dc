using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share statics (Player.paused, Time.timeScale, the singletons), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game as the example starts it, fed input lines as the example reads them.</summary>
public class Run
{
    readonly StringWriter output = new StringWriter();

    public Run(int level, params float[] bonusProbabilities)
    {
        Host.output = output;
        Game.Start(level);
        if (bonusProbabilities.Length > 0)
            Scenes.Set(Get<BonusManager>("BonusManager"), "probabilityOfEach", bonusProbabilities.ToList());
    }

    public void Lines(params string[] lines)
    {
        foreach (string line in lines)
            Game.Frame(line);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
            Game.Frame("");
    }

    public T Get<T>(string path)
    {
        return Game.Find(path).GetComponent<T>();
    }

    public bool Active(string path)
    {
        return Game.Find(path).activeInHierarchy;
    }

    public bool Exists(string path)
    {
        return Host.objects.Any(go => Game.Path(go) == path);
    }

    /// <summary>How often the stand-in printed this event, e.g. "Play jumpP1".</summary>
    public int Printed(string text)
    {
        return output.ToString().Split('\n').Count(line => line.TrimEnd().EndsWith(" " + text));
    }

    /// <summary>The paths of the pickups spawned so far, waiting at most two seconds for count of them.</summary>
    public List<string> Pickups(int count)
    {
        for (int i = 0; i < 100 && Spawned().Count < count; ++i)
            Frames(1);
        return Spawned();
    }

    List<string> Spawned()
    {
        return Host.objects.Where(go => go.name.EndsWith("(Clone)")).Select(Game.Path).ToList();
    }

    /// <summary>Player1 faces Player2 with its right hitbox touching it.</summary>
    public void Face()
    {
        Lines("Player1Horizontal=1 Player1/HitR+Player2", "Player1Horizontal=0");
    }

    /// <summary>Player1 stun-kicks Player2, whose meter is set above the minimum.</summary>
    public void StunPlayer2()
    {
        Face();
        Get<Player>("Player2").percentStun = 6f;
        Lines("Player1Fire2", "", "Player1.StopAnim");
    }
}
