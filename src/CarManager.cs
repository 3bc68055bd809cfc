using UnityEngine;
using System.Collections.Generic;

public class CarManager
{
    static CarManager instance;

    // The names listed in Resources/Cars.txt, one a line.
    List<string> names = new List<string>();

    public static CarManager Instance()
    {
        if (instance == null)
        {
            instance = new CarManager();
            foreach (string line in Resources.Load<TextAsset>("Cars").text.Split('\n'))
            {
                if (line.Trim() != string.Empty)
                    instance.names.Add(line.Trim());
            }
        }
        return instance;
    }

    /// <summary>
    /// A new car for a listed name, null for any other.
    /// </summary>
    public GMACar GetCar(string name)
    {
        if (!names.Contains(name))
            return null;
        GMACar car = new GMACar();
        car.name = name;
        return car;
    }
}
