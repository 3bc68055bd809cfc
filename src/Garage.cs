/*
 * Keeps the player's owned cars as a list loaded from the PlayerPrefs keys PlayerCar0, PlayerCar1
 * and so on. UpdateInfo rebuilds the list from those keys, Store writes it back, and Restore
 * creates a new Garage object and loads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Garage : MonoBehaviour
{
    public List<GMACar> cars;

    void Start()
    {
        Debug.Log("Garage start");
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        Debug.Log("Garage update info");
        if (cars == null)
        {
            cars = new List<GMACar>();
        }
        cars.Clear();
        int i = 0;
        // Reading stops at the first missing or empty key, so a gap in the numbering hides every
        // later entry.
        string car = PlayerPrefs.GetString("PlayerCar" + i, string.Empty);
        while (car != string.Empty)
        {
            i++;
            GMACar c = CarManager.Instance().GetCar(car);
            if (c != null)
            {
                cars.Add(c);
                // i is already incremented, so the car from PlayerCar0 gets carID 1; a name
                // CarManager can't resolve is skipped but still uses up its number.
                c.carID = i;
            }
            car = PlayerPrefs.GetString("PlayerCar" + i, string.Empty);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Writes the cars' names to PlayerCar0..n-1 and clears slot n, so that UpdateInfo stops there.
    /// </summary>
    public static void Store(Garage garage)
    {
        for (int i = 0; i < garage.cars.Count; i++)
        {
            PlayerPrefs.SetString("PlayerCar" + i, garage.cars[i].name);
        }
        PlayerPrefs.DeleteKey("PlayerCar" + garage.cars.Count);
        PlayerPrefs.Save();
    }

    public static Garage Restore()
    {
        Garage garage = new GameObject("Garage").AddComponent<Garage>();
        // The list is ready at once; Unity later calls Start, which loads it again before the
        // first frame.
        garage.UpdateInfo();
        return garage;
    }
}
