/// <summary>
/// The procedural terrain's settings (TerrainGen): noise frequencies, heights and depths in blocks,
/// and the ores' density and shares (noise percents out of oreTotalProportion, one bound per ore
/// from sand up).
/// </summary>
public static class TerrainConfig
{
    public static float terrainHeightFrequency = 0.0042f;
    public static float terrainCoefficient = 8E-06f;
    public static int terrainMaxHeight = 100;
    public static float terrainGroundFrequency = 0.0041f;
    public static int terrainGroundHeight = 20;

    public static float soilDepthFrequency = 0.05f;
    public static int maxSoilDepth = 4;
    public static int waterDepth = 30;

    public static float caveFrequency = 0.03f;
    public static int caveSize = 5;

    public static int mountainHeightOffset = 10;
    public static int snowMountainHeight = 90;
    public static int rockMountainHeight = 75;

    public static float OreDensity = 0.1f;
    public static int OrePercent = 10;
    public static float oreEigenValue = 0.2f;
    public static int oreTotalProportion = 100;
    public static int[] oreComparisonValues = { 30, 50, 65, 78, 88, 94, 98, 100 };
}
