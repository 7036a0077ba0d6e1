/// <summary>The terrain as the server keeps it: in chunks of serverChunkSize blocks on each side.</summary>
public static class EditTerrain
{
    public static int serverChunkSize = 16;
}
