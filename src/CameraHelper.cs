/// <summary>What the camera follows: whether the local player rides a vehicle.</summary>
public static class CameraHelper
{
    public static bool OnVehicle;
}
