using System.IO;
using UnityEngine.Networking;

/// <summary>
/// Download handler for resumable downloads: appends each received chunk to the request's save
/// path and counts it in the request's progress and speed.
/// </summary>
public class DownloadHandlerCustom : DownloadHandlerScript
{
    private readonly ZenretecDownloadRequest wdr;
    private readonly UnityWebRequest request;
    private readonly string savePath;
    private readonly long startOffset;
    private bool started;

    public DownloadHandlerCustom(ZenretecDownloadRequest wdr) : base(new byte[64 * 1024])
    {
        this.wdr = wdr;
        request = wdr.unityWebRequest;
        savePath = wdr.savePath;
        startOffset = wdr.progress;
        string dir = Path.GetDirectoryName(Path.GetFullPath(savePath));
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }

    protected override bool ReceiveData(byte[] data, int dataLength)
    {
        if (!IsCurrent())
        {
            return false;
        }
        if (!IsContentStatus())
        {
            return true;
        }
        // The stand-in calls handlers on the download thread, so the file is opened per chunk and
        // is never left open by a request that fails or is aborted.
        FileMode mode = FileMode.Append;
        if (!started)
        {
            started = true;
            if (startOffset > 0 && request.responseCode == 200)
            {
                mode = FileMode.Create;
                wdr.progress = 0;
            }
        }
        using (FileStream file = new FileStream(savePath, mode, FileAccess.Write, FileShare.ReadWrite))
        {
            file.Write(data, 0, dataLength);
        }
        wdr.progress += dataLength;
        wdr.AddSpeed(dataLength);
        return true;
    }

    protected override void CompleteContent()
    {
        if (IsCurrent() && IsContentStatus())
        {
            wdr.isSucceed = true;
        }
    }

    private bool IsCurrent()
    {
        return request != null && wdr.unityWebRequest == request;
    }

    private bool IsContentStatus()
    {
        long code = request.responseCode;
        return code == 200 || code == 206 || code == 0;
    }
}
