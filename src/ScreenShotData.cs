/// <summary>
/// A photo taken in the game: its place in the series (number counts from 0), who took it, and its
/// image id.
/// </summary>
public class ScreenShotData
{
    public int number;
    public int amount;
    public string nickname;
    public string image_id;
}
