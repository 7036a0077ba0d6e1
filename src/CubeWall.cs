/// <summary>
/// The faces of a block cube.
/// </summary>
public class CubeWall
{
    public enum Direction
    {
        Up,
        Down,
        North,
        East,
        South,
        West
    }
}
