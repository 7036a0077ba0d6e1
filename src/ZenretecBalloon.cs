/// <summary>The fire balloons' data from the web API.</summary>
public class ZenretecBalloon
{
    /// <summary>The balloons' timings (seconds) and speeds.</summary>
    public class BalloonConfig
    {
        public float berthTime;
        public float preheatTime;
        public float maxRiseTime;
        public float moveSpeed;
        public float preheatSpeed;
        public float riseSpeed;
    }
}
