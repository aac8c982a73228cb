/*
 * Holds the fixed car list from GameData.Cars and the selected car, which starts as the first car
 * and is stepped forward or back through the list as a ring.
 */
using System.Collections.Generic;
using UnityEngine;

public class Car
{
    public int id;
    public string name;
    public int price;
    public bool Locked;
    public Color color;
    public int SpeedLevel;
    public int BrakeLevel;
    public int FuelLevel;
    public int AccLevel;
    public float MaxSpeed;
    public float Acc;
    public float Brake;
    public float Fuel;
}

public class CarManager
{
    public static CarManager Instance = new CarManager();
    public List<Car> cars = GameData.Cars();
    public Car currentCar;
    public Color currentColor;

    public CarManager()
    {
        currentCar = cars[0];
        currentColor = currentCar.color;
    }

    public Car GetNextCar()
    {
        // Wraps at the end: from the last of three cars, (2 + 1) % 3 = 0 selects the first again.
        currentCar = cars[(cars.IndexOf(currentCar) + 1) % cars.Count];
        return currentCar;
    }

    public Car GetPreCar()
    {
        // Adding Count before subtracting keeps the index non-negative: from the first car, (0 + 3
        // - 1) % 3 = 2 selects the last.
        currentCar = cars[(cars.IndexOf(currentCar) + cars.Count - 1) % cars.Count];
        return currentCar;
    }
}
