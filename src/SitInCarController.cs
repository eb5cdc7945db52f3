/// <summary>
/// The car that a character sits in.
/// </summary>
public class SitInCarController
{
    public readonly GTAVehicleAdapter Vehicle;
    public readonly CarSeatsSystem CurrentCar;

    public SitInCarController(GTAVehicleAdapter vehicle, CarSeatsSystem currentCar)
    {
        Vehicle = vehicle;
        CurrentCar = currentCar;
    }
}
