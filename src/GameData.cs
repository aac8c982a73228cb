/*
 * Holds the game's constant tables. The per-level steps are added to a car's base stats when a
 * race starts. The clock, speed and score settings drive GameMgr's race loop. Cars and Maps build
 * fresh lists for the managers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's fixed numbers: costs, cars, maps and race settings.
/// </summary>
public static class GameData
{
    public static int[] maxspeed = { 1000, 2000, 3000 };
    public static int[] brake = { 800, 1600, 2400 };
    public static int[] fuel = { 800, 1600, 2400 };
    public static int[] acc = { 1000, 2000, 3000 };

    /// <summary>
    /// Each upgrade level adds one step to the car's base stat in GameMgr.InitPlayer. For example,
    /// Falcon at speed level 2 gets 140 + 2 × 10 = 160.
    /// </summary>
    public static float speedStep = 10;
    public static float brakeStep = 2;
    public static float fuelStep = 1;
    public static float accStep = 1;

    /// <summary>
    /// Seconds on the race clock at start; the run ends when the clock reaches zero.
    /// </summary>
    public static float startTime = 60;
    /// <summary>
    /// Speed in km/h at or above which GameMgr counts high-speed time.
    /// </summary>
    public static float highSpeed = 100;
    public static int passScore = 100;
    public static float gap = 30;
    public static float lookAhead = 200;
    public static float aiSpeed = 15;
    public static int[] prizes = { 100, 200, 500, 1000, 2000 };
    public static int coins = 5000;
    public static int tickets = 1;

    public static List<Car> Cars()
    {
        // Each id equals the car's position in the list, which garage code relies on when it
        // indexes the player car prefabs by id.
        return new List<Car>
        {
            new Car { id = 0, name = "Falcon", price = 0, color = Color.red, MaxSpeed = 140, Acc = 4, Brake = 8, Fuel = 3 },
            new Car { id = 1, name = "Viper", price = 10000, Locked = true, color = Color.blue, MaxSpeed = 160, Acc = 5, Brake = 9, Fuel = 4 },
            new Car { id = 2, name = "Thunder", price = 30000, Locked = true, color = Color.yellow, MaxSpeed = 180, Acc = 6, Brake = 10, Fuel = 5 }
        };
    }

    public static List<Map> Maps()
    {
        // Each id equals the map's position in the list; the map buttons index this list, and
        // GameMgr.Over keeps a best score per id.
        return new List<Map>
        {
            new Map { id = 0, name = "City", type = Map.Type.One },
            new Map { id = 1, name = "Highway", type = Map.Type.Two },
            new Map { id = 2, name = "Desert", type = Map.Type.No }
        };
    }
}
