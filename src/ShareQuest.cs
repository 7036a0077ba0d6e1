/*
 * Three share request payloads keyed by field name. Their constructors copy arguments only; none
 * assigns cmd.
 */
using MessagePack;

//分享温馨提示
[MessagePackObject(true)]
public class ShareRequest : Cmd
{
    public ShareRequest()
    {
    }

    public ShareRequest(int questID, int target_id, int check)
    {
        quest_id = questID;
        this.target_id = target_id;
        this.check = check;
    }

    public int quest_id;
    public int target_id;
    public int check;
}

//分享场景tips
[MessagePackObject(true)]
public class ShareRequest1 : Cmd
{
    public ShareRequest1()
    {
    }

    public ShareRequest1(int questID)
    {
        quest_id = questID;
    }

    public int quest_id;
}

[MessagePackObject(true)]
public class SharadataInfo : Cmd
{
    public SharadataInfo()
    {
    }

    /// <summary>
    /// id goes to ids, img_id to image_id, and isQuest to has_quest.
    /// </summary>
    public SharadataInfo(string id, string img_id, bool isQuest)
    {
        ids = id;
        image_id = img_id;
        has_quest = isQuest;
    }

    public string ids;
    public string image_id;
    public bool has_quest;
}
