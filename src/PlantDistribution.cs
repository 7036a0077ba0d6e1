/*
 * Decides whether a column gets a tree and which plant it is, using the surface type from
 * GenerateRules.GetSurface as an index into a per-surface table. LoadTable reads the rows and
 * turns each row's plant/percent pairs into cumulative thresholds. HasTree and GetTreePath load
 * the table lazily. Tree presence depends on a sparse low-frequency noise test, while the plant
 * name comes from a separate high-frequency noise compared against the thresholds.
 */
using UnityEngine;
using EvroBex;

public class PlantDistribution
{
    /// <summary>
    /// Indexed by the integer value of the surface block type rather than by each row's blockType
    /// field, so row i must describe block type i.
    /// </summary>
    static PlantDistributionUnit[] mData;
    public static void LoadTable()
    {
        mData = ReadTable.ReadArray<PlantDistributionUnit>("PlantDistribution");
        for (int i = 0; i < mData.Length; i++)
        {
            mData[i].CaculateData();
        }
    }
    ~PlantDistribution()
    {
        mData = null;
    }


    public static bool HasTree(int x, int y, int z)
    {
        if (mData == null) LoadTable();
        // No trees within 8 chunks, in horizontal distance, of either of two fixed points.
        if (Vector3.Distance(new Vector3(x, 0, z), new Vector3(-1354f, 0f, 2236f)) < 8 * Chunk.chunkSize ||
            Vector3.Distance(new Vector3(x, 0, z), new Vector3(662f, 0f, -1609f)) < 8 * Chunk.chunkSize)
        {
            return false;
        }
        int type = (int)GenerateRules.GetSurface(x, y, z);
        if ((mData == null) || (type < 0 || type >= mData.Length))
        {
            return false;
        }
        // Noise here spans 0..100, and only values below 3 pass, so trees are sparse; the surface
        // must also list at least one plant with a non-zero share.
        if (TerrainGen.GetNoise(x, y, z, 0.3f, 100) < 3)
        {
            PlantDistributionUnit temp = mData[type];
            if (temp != null)
            {
                for (int i = 0; i < temp.data.Length; i++)
                {
                    if (temp.data[i].percent != 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public static int GetNoisePercent(int x, int y, int z)
    {
        // Ignores y and spans 0..80, so a cumulative threshold above 80 always yields a plant.
        return TerrainGen.GetNoise(x, 0, z, 5f, 80);
    }

    public static string GetTreePath(int x, int y, int z)
    {
        if (mData == null) LoadTable();
        int type = (int)GenerateRules.GetSurface(x, y, z);
        if (type < 0 || type >= mData.Length)
        {
            return "";
        }
        PlantDistributionUnit temp = mData[type];
        int value = GetNoisePercent(x, y, z);
        // Picks the first plant whose cumulative threshold exceeds the noise. Shares 10, 20, 30
        // become 10, 30, 60, so value 25 gives plant2 and value 70 gives "".
        for (int i = 0; i < temp.data.Length; i++)
        {
            if (value < temp.data[i].percent)
            {
                return temp.data[i].plantName;
            }
        }
        return "";
    }
}

public class PlantDistributionUnit
{
    public int nID;
    public BlockSpace.BlockBase blockType;
    public string plant1;
    public int percent1;
    public string plant2;
    public int percent2;
    public string plant3;
    public int percent3;

    public plantData[] data;

    /// <summary>
    /// Keeps only the pairs up to the last named plant and makes each percent a running total, so
    /// later pairs cover the range after earlier ones.
    /// </summary>
    public void CaculateData()
    {
        plantData a = new plantData(plant1, percent1);
        plantData b = new plantData(plant2, percent2);
        plantData c = new plantData(plant3, percent3);
        if (plant3 != "")
        {
            data = new plantData[3] { a, b, c };
            data[1].percent += data[0].percent;
            data[2].percent += data[1].percent;
        }
        else if (plant2 != "")
        {
            data = new plantData[2] { a, b };
            data[1].percent += data[0].percent;
        }
        else if (plant1 != "")
        {
            data = new plantData[1] { a };
        }
        else
        {
            data = new plantData[0];
        }
    }

    /// <summary>
    /// Mutable, because CaculateData overwrites percent with the cumulative value.
    /// </summary>
    public class plantData
    {
        public plantData(string a, int c)
        {
            plantName = a;
            percent = c;
        }
        public string plantName;
        public int percent;
    }
}
