/// <summary>
/// Holds a car's name and number; CarManager.GetCar sets only the name.
/// </summary>
public class GMACar
{
    public string name;
    public int carID;
}
