using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example afresh, as a new process would, and feeds it commands.</summary>
public static class Play
{
    public static string Run(params string[] commands)
    {
        foreach (var g in GameObject.all.ToArray()) UnityEngine.Object.Destroy(g);
        GameMgr.Instance = new GameMgr();
        PlayerManager.Instance = new PlayerManager();
        CarManager.Instance = new CarManager();
        MapManager.Instance = new MapManager();
        SetManager.Instance = new SetManager();
        InputSystem.inputSystem = new InputSystem();
        PreviewLabs.PlayerPrefs.SetBool("Mute", false);
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        return Then(Host.Start, commands);
    }

    public static string Then(params string[] commands)
    {
        return Then(null, commands);
    }

    /// <summary>Runs the commands and returns what was printed, which must hold no error.</summary>
    static string Then(Action start, string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        start?.Invoke();
        foreach (var c in commands)
        {
            Host.Command(c);
            Console.WriteLine(Host.Screen());
        }
        Assert.DoesNotContain("Error:", output.ToString());
        return output.ToString();
    }

    /// <summary>From the menu to the race on a map, with the traffic on or off.</summary>
    public static string Race(int map = 0, bool traffic = false, params string[] garage)
    {
        Run(new[] { "click btnStart", "click btnCloseSign" }.Concat(garage).Concat(new[] { "click btnNext", "click btnMap" + map }).ToArray());
        Find<SpawnParent>().enabled = traffic;
        return Then("run 1");
    }

    public static T Find<T>() { return GameObject.all.SelectMany(g => g.components.OfType<T>()).First(); }
    public static GameObject Named(string name) { return GameObject.all.Last(g => g.name == name); }
    public static LineCarControl PlayerCar { get { return GameMgr.Instance.lineCarControl; } }
    public static Player ThePlayer { get { return PlayerManager.Instance.player; } }

    /// <summary>An AI car from the pool at x, z ahead of the start, standing still.</summary>
    public static CarAI Traffic(Way way, float x, float z)
    {
        var ai = PoolW.Instance.GetAICar(way, new Vector3(x, 0, z)).GetComponent<CarAI>();
        ai.speed = 0;
        ai.type = AIType.Vertical;
        return ai;
    }
}
