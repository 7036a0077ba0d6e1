using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Points the player to a model of the world (a building, an NPC, a city, a mine): an arrow made
/// from arrowPrefab stays arrowDistance from the player, turned to the target, and a mark made from
/// markPrefab stands on the target, until DestroyArrow. A model is looked for among the loaded
/// ones (objects named "&lt;type&gt;" or "&lt;type&gt;_&lt;id&gt;"), else asked from the server
/// (WcWorldModel.getBesideModelV2, and getBesidePrimaryModel for a primary model or a city).
/// </summary>
public class PointToModel : MonoBehaviour
{
    public static PointToModel main;

    /// <summary>Whether the arrow points to a target.</summary>
    public static bool Guiding;

    /// <summary>The goods of the quest whose model is looked for (set with QuestModel by the quest).</summary>
    public static string[] GoodsStrArray;

    /// <summary>Whether a quest asked to look for its model (CheckModelQuest).</summary>
    public static bool QuestModel;

    public static List<string> cityNameList = new List<string>();

    public Transform arrowPrefab;
    public GameObject markPrefab;
    public float arrowDistance;
    public GameObject GeneratMark;

    /// <summary>The city the searches look in.</summary>
    public int lastCityID;

    /// <summary>The coming-soon effects by place name.</summary>
    public Dictionary<string, NPCDataElment> effectDic = new Dictionary<string, NPCDataElment>();
    public GameObject effectObj;

    private Transform arrow;
    private Vector3 target;

    /// <summary>The player's distance to the target; 0 when nothing is pointed to.</summary>
    public float Distance
    {
        get { return Guiding ? GetTargetDis(target) : 0f; }
    }

    void Awake()
    {
        main = this;
    }

    void Update()
    {
        Transform player = MapManager.Reference;
        if (!Guiding || arrow == null || player == null)
        {
            return;
        }
        Vector3 direction = target - player.position;
        direction.y = 0f;
        arrow.position = player.position + direction.normalized * arrowDistance;
        if (direction != Vector3.zero)
        {
            arrow.rotation = Quaternion.LookRotation(direction);
        }
    }

    void OnDestroy()
    {
        DestroyArrow();
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>The loaded NPC of that name, with the city it was asked for; null when it is not loaded.</summary>
    public NPCDataElment GetNPCSimpleData(string npcName, int cityId)
    {
        GameObject npc = FindModel(npcName);
        if (npc == null)
        {
            return null;
        }
        NPCDataElment data = new NPCDataElment();
        data.name = npcName;
        data.cityId = cityId;
        data.position = npc.transform.position;
        data.obj = npc;
        return data;
    }

    public bool Search(string name)
    {
        return Search(name, true);
    }

    public bool Search(string name, bool showMark)
    {
        return Search(name, showMark, lastCityID);
    }

    /// <summary>Points to the model of that type in the city (showMark puts the mark on it); false for no name.</summary>
    public bool Search(string name, bool showMark, int cityId)
    {
        return Find(WcWorldModel.getBesideModelV2, name, showMark, cityId);
    }

    public bool Search1(string name)
    {
        return Search1(name, true);
    }

    public bool Search1(string name, bool showMark)
    {
        return Search1(name, showMark, lastCityID);
    }

    /// <summary>As Search, for the city's primary model of that type.</summary>
    public bool Search1(string name, bool showMark, int cityId)
    {
        return Find(WcWorldModel.getBesidePrimaryModel, name, showMark, cityId);
    }

    /// <summary>
    /// The search key (a key of the language panel SearchName) of a name the player sees; false,
    /// with the name itself, when no key shows that name.
    /// </summary>
    public bool GetSeachName(out string searchName, string name)
    {
        Dictionary<string, string> names = SearchNames();
        if (names != null && name != null)
        {
            foreach (KeyValuePair<string, string> pair in names)
            {
                if (pair.Value == name || pair.Key == name)
                {
                    searchName = pair.Key;
                    return true;
                }
            }
        }
        searchName = name;
        return false;
    }

    /// <summary>Points to the nearest loaded mine; false, with zero, when none is loaded.</summary>
    public bool SearchMine1(out Vector3 pos)
    {
        GameObject mine = FindModel(SearchType.Mine.ToString());
        if (mine == null)
        {
            pos = Vector3.zero;
            return false;
        }
        pos = mine.transform.position;
        PointTo(pos, true);
        return true;
    }

    /// <summary>Asks the server where the city of that name is; callBack gets whether it was found and where.</summary>
    public bool SearchCity1(string name, Action<bool, Vector3> callBack)
    {
        if (string.IsNullOrEmpty(name) || SocketManager.Instance == null)
        {
            return false;
        }
        JObject request = Request(WcWorldModel.getBesidePrimaryModel);
        request["name"] = name;
        SocketManager.Instance.SendNetworkMessage(request, msg =>
        {
            Vector3 pos;
            bool found = ReadPosition(msg, out pos);
            if (callBack != null)
            {
                callBack(found, pos);
            }
            return true;
        });
        return true;
    }

    /// <summary>Takes away the arrow and the mark; nothing is pointed to any more.</summary>
    public void DestroyArrow()
    {
        Guiding = false;
        if (arrow != null)
        {
            Destroy(arrow.gameObject);
            arrow = null;
        }
        if (GeneratMark != null)
        {
            Destroy(GeneratMark);
            GeneratMark = null;
        }
    }

    /// <summary>Puts the coming-soon effect (effectObj) once on the place of that name.</summary>
    public void CreatComingSoonEffect(string name, Vector3 pos)
    {
        if (effectObj == null || string.IsNullOrEmpty(name) || (effectDic.ContainsKey(name) && effectDic[name].obj != null))
        {
            return;
        }
        NPCDataElment effect = new NPCDataElment();
        effect.name = name;
        effect.cityId = lastCityID;
        effect.position = pos;
        effect.obj = Instantiate(effectObj, pos, Quaternion.identity);
        effectDic[name] = effect;
    }

    /// <summary>The player's distance to a position; 0 without a player.</summary>
    public float GetTargetDis(Vector3 pos)
    {
        Transform player = MapManager.Reference;
        return player == null ? 0f : Vector3.Distance(player.position, pos);
    }

    /// <summary>When a quest asked for its model, points to the model its first goods name, once.</summary>
    public void CheckModelQuest()
    {
        if (!QuestModel)
        {
            return;
        }
        QuestModel = false;
        if (GoodsStrArray != null && GoodsStrArray.Length > 0)
        {
            Search(GoodsStrArray[0]);
        }
    }

    /// <summary>The names the player can search for (the texts of the language panel SearchName).</summary>
    public List<string> GetAllSearchNames()
    {
        Dictionary<string, string> names = SearchNames();
        return names == null ? new List<string>() : new List<string>(names.Values);
    }

    private static Dictionary<string, string> SearchNames()
    {
        return LanguageManager.Instance == null ? null : LanguageManager.Instance.GetLanguageDataByPanel(PanelEnum.SearchName);
    }

    private bool Find(WcWorldModel cmd, string name, bool showMark, int cityId)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
        GameObject model = FindModel(name);
        if (model != null)
        {
            PointTo(model.transform.position, showMark);
            return true;
        }
        if (SocketManager.Instance == null)
        {
            return false;
        }
        JObject request = Request(cmd);
        request["building_type"] = name;
        request["city_id"] = cityId;
        SocketManager.Instance.SendNetworkMessage(request, msg =>
        {
            Vector3 pos;
            if (ReadPosition(msg, out pos))
            {
                PointTo(pos, showMark);
            }
            else
            {
                Debug.Log("[PointToModel] no " + name + " in city " + cityId);
            }
            return true;
        });
        return true;
    }

    /// <summary>The loaded model of that type nearest to the player: an object named type or "type_id".</summary>
    private static GameObject FindModel(string type)
    {
        Transform player = MapManager.Reference;
        GameObject nearest = null;
        float best = float.MaxValue;
        foreach (Transform t in FindObjectsOfType<Transform>())
        {
            string name = t.gameObject.name;
            if (name != type && !(name.StartsWith(type + "_") && name.IndexOf('_', type.Length + 1) < 0))
            {
                continue;
            }
            float distance = player == null ? 0f : Vector3.Distance(player.position, t.position);
            if (distance < best)
            {
                best = distance;
                nearest = t.gameObject;
            }
        }
        return nearest;
    }

    private static JObject Request(WcWorldModel cmd)
    {
        Cmd request = new Cmd(typeof(WcWorldModel).Name + "." + cmd);
        request.SetArea();
        return JObject.FromObject(request);
    }

    /// <summary>The position of a BesideModel reply (data holds x, y, z).</summary>
    private static bool ReadPosition(MsgObject msg, out Vector3 pos)
    {
        pos = Vector3.zero;
        JObject reply = JObject.Parse(msg.ToString());
        JArray data = reply["data"] as JArray;
        if (data == null || data.Count != 3)
        {
            return false;
        }
        pos = new Vector3((float)data[0], (float)data[1], (float)data[2]);
        return true;
    }

    private void PointTo(Vector3 pos, bool showMark)
    {
        DestroyArrow();
        target = pos;
        Guiding = true;
        if (arrowPrefab != null)
        {
            arrow = Instantiate(arrowPrefab);
        }
        if (showMark && markPrefab != null)
        {
            GeneratMark = Instantiate(markPrefab, pos, Quaternion.identity);
        }
        Update();
    }
}
