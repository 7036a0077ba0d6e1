/// <summary>The minimap follows its target once every INTERVAL frames (frameCount counts them).</summary>
public partial class MiniMap
{
    private const int INTERVAL = 5;
    private int frameCount;
}
