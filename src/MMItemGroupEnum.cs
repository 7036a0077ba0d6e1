/// <summary>The groups of minimap items that the minimap's toggles show or hide.</summary>
public enum MMItemGroupEnum
{
    Others,
    Woogis,
    Plays,
    Ores,
    Npcs,
    Buildings
}
