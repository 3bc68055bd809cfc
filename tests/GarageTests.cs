/*
 * Checks how Garage reads cars from the six PlayerCar slots of PlayerPrefs and writes them back.
 * Slots fills or clears every slot before a test, and Cars turns a garage into name:carID strings
 * for comparison.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
    static void Slots(params string[] names)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < names.Length && names[i] != null)
                PlayerPrefs.SetString("PlayerCar" + i, names[i]);
            else
                PlayerPrefs.DeleteKey("PlayerCar" + i);
        }
    }

    static string[] Cars(Garage garage)
    {
        return garage.cars.Select(c => c.name + ":" + c.carID).ToArray();
    }

    [Fact]
    public void StartListsSavedCarsSkippingUnknownNamesAndStoppingAtAGap()
    {
        // Slot 1 names a car the test expects to be unlisted, and slot 3 is empty, so only slots 0
        // and 2 count; carID is the slot index plus one, giving Pickup 3, and Coupe after the gap
        // is never read.
        Slots("Roadster", "Unlisted", "Pickup", null, "Coupe");
        Garage garage = new GameObject("Garage").AddComponent<Garage>();
        EngineLoop.RunFrames();
        Assert.Equal(new[] { "Roadster:1", "Pickup:3" }, Cars(garage));
    }

    [Fact]
    public void StoredGarageIsRestoredAndAShorterOneEndsTheSlots()
    {
        Slots("Roadster", "Coupe", "Pickup", "Rally");
        Garage garage = new GameObject("Garage").AddComponent<Garage>();
        garage.cars = new List<GMACar> { CarManager.Instance().GetCar("Rally"), CarManager.Instance().GetCar("Coupe"), CarManager.Instance().GetCar("Pickup") };
        // Deleting the file first makes the next assertion show that Store itself saved to disk.
        File.Delete("PlayerPrefs.txt");
        Garage.Store(garage);
        Assert.Contains("PlayerCar2\tPickup", File.ReadAllText("PlayerPrefs.txt"));
        Assert.Equal(new[] { "Rally:1", "Coupe:2", "Pickup:3" }, Cars(Garage.Restore()));

        garage.cars.RemoveRange(1, 2);
        Garage.Store(garage);
        Assert.Equal(new[] { "Rally:1" }, Cars(Garage.Restore()));
    }
}
