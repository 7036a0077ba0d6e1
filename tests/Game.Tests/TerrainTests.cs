using BlockSpace;
using CustomData.Map;
using UnityEngine;
using Xunit;
using ZenretecBot;

/// <summary>The procedural terrain: heights, surfaces, blocks, trees, the weather by biome and the ore map.</summary>
public class TerrainTests : Scene
{
    [Fact]
    public void TheTerrainsBlocksSurfaceAndTreesAtAPoint()
    {
        // A grass column with a birch on it: the surface block, air above, and the chunk agreeing.
        Assert.Equal(50, TerrainGen.GetDirtHeight(-594, -426));
        Assert.Equal(BlockBase.Grass, GenerateRules.GetSurface(-594, 50, -426));
        Assert.Equal(Block.GetBlockValue(BlockBase.Grass, BlockMixture.No), TerrainGen.GetBlockValue(-594, 50, -426));
        Assert.Equal(0, TerrainGen.GetBlockValue(-594, 51, -426));
        int[,,] chunk = TerrainGen.ChunkGen(new WorldPos(-608, 48, -432), 16);
        Assert.Equal(TerrainGen.GetBlockValue(-594, 50, -426), chunk[14, 2, 6]);
        Assert.True(TerrainGen.HasTree(-594, 50, -426, 50));
        Assert.Equal("Tree/Birch", PlantDistribution.GetTreePath(-594, 50, -426));

        // Ore in the ground, and the village's flat grass where the noise would be higher.
        Assert.Equal(BlockMixture.Tin, Block.GetBlockMixture(TerrainGen.GetBlockValue(245, TerrainGen.GetDefaultDirtHeight(245, 300), 300)));
        Assert.Equal(0, TerrainGen.GetDirtHeight(0, 0));
        Assert.Equal(Block.GetBlockValue(BlockBase.Grass, BlockMixture.No), TerrainGen.GetBlockValue(0, 0, 0));
        Assert.Equal(0, TerrainGen.GetBlockValue(0, 1, 0));

        // The battle royale map's height and surface at a point.
        Assert.Equal(60, BattleRoyale3DControl.GetDefaultDirtHeight(0, 0));
        Assert.Equal(BlockBase.Grass, GenerateRules.GetBRSurface(0, 0, 0));
    }

    [Fact]
    public void TheSkyTakesTheWeatherOfTheBiomeWhereThePlayerStands()
    {
        var player = new GameObject("Player");
        MapManager.Reference = player.transform;
        var sky = new GameObject("Sky").AddComponent<SkyDomeManager>();
        sky.checkInterval = 0f;
        try
        {
            player.transform.position = new Vector3(-3000f, 34f, -1278f);
            Player.Run(2, 0);
            Assert.Equal(SkyDomeManager.SkyDomeEnum.eSnow, sky.Weather);

            player.transform.position = new Vector3(0f, 41f, 0f);
            Player.Run(2, 0);
            Assert.Equal(SkyDomeManager.SkyDomeEnum.eNormal, sky.Weather);
        }
        finally
        {
            MapManager.Reference = null;
        }
    }

    [Fact]
    public void TheOreMapPaintsEachColumnWithItsOresColour()
    {
        var colours = new Color[10];
        var textures = new Texture2D[10];
        for (int i = 0; i < 10; i++)
        {
            colours[i] = new Color(i / 10f, 0.5f, 1f - i / 10f, 1f);
            textures[i] = new Texture2D(10, 10);
            for (int p = 0; p < 100; p++)
            {
                textures[i].SetPixel(p % 10, p / 10, colours[i]);
            }
        }
        var player = new GameObject("Player");
        player.transform.position = new Vector3(245f, 60f, 300f);
        MapManager.Reference = player.transform;
        var ore = new GameObject("Ore").AddComponent<OREManager>();
        ore.blockBaseConfig = new BlockBaseTexture2DConfig { Air = textures[0] };
        ore.blockMixConfig = new BlockMixTexture2DConfig
        {
            sandTexture2D = textures[2], tinTexture2D = textures[3], ironTexture2D = textures[4], copperTexture2D = textures[5],
            bauxiteTexture2D = textures[6], titaniumTexture2D = textures[7], silverTexture2D = textures[8], goldTexture2D = textures[9],
        };
        ore.autoRresh = true;
        ore.refreshInterval = 0f;
        try
        {
            Player.Run(40, 0);
            // The player's column is the middle tile (12 of 25 across, 10 pixels each): tin ore there.
            Assert.Equal(colours[3], ore.mapTexture2D.GetPixels()[125 * 256 + 125]);
            // A column without ore takes the first tile (no mixture).
            Assert.Equal(BlockMixture.No, Block.GetBlockMixture(TerrainGen.GetBlockValue(233, TerrainGen.GetDefaultDirtHeight(233, 300), 300)));
            Assert.Equal(colours[0], ore.mapTexture2D.GetPixels()[125 * 256 + 5]);
        }
        finally
        {
            MapManager.Reference = null;
        }
    }
}
