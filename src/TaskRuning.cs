using System.Collections.Generic;
using System.IO;

/// <summary>
/// One download task: the files it fetches, their server names (alias) and where they are saved.
/// </summary>
public class TaskRuning
{
    public List<ResourceInfo> resinfoLs;
    public List<string> resLs = new List<string>();
    public List<string> savePathLs = new List<string>();
    public long totalSize;

    public TaskRuning(List<ResourceInfo> resinfoLs, long totalSize)
    {
        this.resinfoLs = resinfoLs;
        this.totalSize = totalSize;
        foreach (ResourceInfo info in resinfoLs)
        {
            resLs.Add(info.GetAlias());
            savePathLs.Add(Path.Combine(ResourceManager.GetResourceWritePath(), VersionTool.GetLocaResourcePath(info.path)));
        }
    }
}
