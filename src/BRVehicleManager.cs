/*
 * Places the battle royale vehicles in the scene and keeps their positions in step with the
 * server. Start registers a handler for pushed car positions and requests the room's vehicle list.
 * InitVehiclePos loads each vehicle model asynchronously, places it, adds a trigger sphere, LOD
 * group, BRVehicleTrigger and minimap marker, and records it by item id. SetVehiclePos moves a
 * recorded model when a position arrives, and UploadVehiclePos sends positions in the same "x,y,z"
 * text that getVector3 parses. Every tenth frame, Update shows minimap markers only for active
 * vehicles within 100 units of the local player.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using SocktProtocol.BattleRoyale;
using MelvaVo;
using CalteNex;

public class BRVehicleManager : SingletonBehaviour<BRVehicleManager>
{
    /// <summary>
    /// Assigned in Awake and reset to null in OnDestroy.
    /// </summary>
    public static BRVehicleManager Instance;

    /// <summary>
    /// Loaded vehicle models keyed by item id. They are added in the load callback and read by
    /// Update and SetVehiclePos.
    /// </summary>
    public Dictionary<String, Transform> TriggerDic = new Dictionary<string, Transform>();

    /// <summary>
    /// Per-kind height offset, keyed by ItemKind name, added to the server's y before a loaded
    /// model is placed. A kind missing here makes the lookup in InitVehiclePos throw.
    /// </summary>
    public Dictionary<String, float> VehicleOffsetY = new Dictionary<string, float>();

    /// <summary>
    /// Minimap markers keyed by item id. Only the first model loaded for an id gets one.
    /// </summary>
    private Dictionary<string, BRMiniMapItem> MiniMapItemDic = new Dictionary<string, BRMiniMapItem>();

    /// <summary>
    /// Counts frames so the distance check in Update runs once every COUNTGAP frames.
    /// </summary>
    int timeCounter = 0;
    const int COUNTGAP = 10;
    const float CHECKDISTANCE = 100f;

    void Awake()
    {
        Instance = this;
        // For example, a Bike whose server y is 5.0 is placed at y 3.9.
        VehicleOffsetY.Add(ItemKind.Bike.ToString(), -1.1f);
        VehicleOffsetY.Add(ItemKind.Scooter.ToString(), -1.13f);
        VehicleOffsetY.Add(ItemKind.SoloWheel.ToString(), -1.24f);
        VehicleOffsetY.Add(ItemKind.TwoWheels.ToString(), -1.37f);
        VehicleOffsetY.Add(ItemKind.Unicycle.ToString(), -1.28f);
        VehicleOffsetY.Add(ItemKind.PogoStick.ToString(), -0.3f);
        VehicleOffsetY.Add(ItemKind.AWD.ToString(), -0.43f);
        VehicleOffsetY.Add(ItemKind.Buggy.ToString(), -0.5f);
        VehicleOffsetY.Add(ItemKind.Gokart.ToString(), -0.86f);
        VehicleOffsetY.Add(ItemKind.SmallCar.ToString(), -0.5f);
        VehicleOffsetY.Add(ItemKind.Skateboard.ToString(), -1.32f);
        VehicleOffsetY.Add(ItemKind.FidgetSpinner.ToString(), -0f);
    }

    void OnDestroy()
    {
        Instance = null;
        if (SocketManager.HasInstance)
        {
            // Drop the carPosition handler so later pushes no longer reach this destroyed manager.
            SocketManager.Instance.UnRegisterMessageHandler(WcBattleRoyal.carPosition);
        }
        if (TriggerDic != null)
        {
            TriggerDic.Clear();
        }
        if (MiniMapItemDic != null)
        {
            MiniMapItemDic.Clear();
        }
    }

    void Start()
    {
        // A vehicle left somewhere by a user (this client's too) is moved there for everyone.
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.carPosition, (MsgObject txt) =>
        {
            SetVehiclePos(txt.ReadObject<BRVehiclePos>());
            return true;
        });
        // Ask for the room's vehicle list. A null reply places no vehicles.
        GetVehiclePosition msg = new GetVehiclePosition(BRPlayerManager.Instance.RoomId);
        SocketManager.Instance.SendNetworkMessage(msg, WcBattleRoyal.getCarConfig, (MsgObject txt) =>
        {
            if (txt != null)
            {
                Debug.Log("Get Car Config:" + txt);
                var posList = txt.ReadObject<BRVehiclePosList>(true);
                // The failure is only logged; InitVehiclePos returns at once on a null list.
                if (posList == null)
                {
                    Debug.Log("Get Vehicle Position failed");
                }
                // Fill the color table if it is still empty, before any vehicle is loaded.
                if (RGBColor.RGBColorDic.Count <= 0)
                {
                    RGBColor.Init();
                }
                InitVehiclePos(posList);
            }
            return true;
        });
    }

    void Update()
    {
        timeCounter++;
        if (timeCounter < COUNTGAP)
        {
            return;
        }
        timeCounter = 0;
        // The counter is already reset, so with no local player the next try comes ten frames
        // later.
        if (BRPlayerManager.Instance.myZenretec == null) { return; }

        Transform myTf = BRPlayerManager.Instance.myZenretec.transform;
        foreach (var data in MiniMapItemDic)
        {
            if (TriggerDic.ContainsKey(data.Key))
            {
                bool active = false;
                // A marker is shown only if its model is active and closer than CHECKDISTANCE. For
                // example, an active vehicle 80 units away is shown and one 120 units away is
                // hidden. An inactive model always hides its marker.
                if (TriggerDic[data.Key].gameObject.activeInHierarchy)
                {
                    float dis = Vector3.Distance(myTf.position, data.Value.transform.position);
                    if (dis < CHECKDISTANCE)
                        active = true;
                    data.Value.SetBRCommonItemState(active);
                }
                else
                {
                    data.Value.SetBRCommonItemState(false);
                }
            }
        }
    }

    /// <summary>
    /// Expects "x,y,z". Any other number of parts gives Vector3.zero. float.Parse uses the invariant
    /// culture and throws on text that is not a number.
    /// </summary>
    Vector3 getVector3(string position)
    {
        Vector3 vec3 = Vector3.zero;
        string[] arr = position.Split(',');
        if (arr.Length == 3)
        {
            vec3.x = float.Parse(arr[0], CultureInfo.InvariantCulture);
            vec3.y = float.Parse(arr[1], CultureInfo.InvariantCulture);
            vec3.z = float.Parse(arr[2], CultureInfo.InvariantCulture);
        }
        return vec3;
    }

    public void InitVehiclePos(BRVehiclePosList posList)
    {
        if (posList == null || posList.data == null) { return; }

        // One icon is loaded once and shared by every marker.
        Sprite vehehicleSpite = UIManager.Instance.GetIcon("BattleRoyaleIcons/br_vehicle");
        for (int i = 0; i < posList.data.Count; i++)
        {
            var pos = posList.data[i];
            ItemData item = ItemManager.main.GetItemDataById(pos.item_id);

            // All placement happens inside the load callback, which captures this entry's item and
            // pos. A null asset leaves the entry unplaced and unrecorded.
            PropFactory.AsynLoadPropResources(item, (asset) =>
            {
                if (asset != null)
                {
                    Transform model = asset.transform;
                    model.gameObject.layer = LayerMask.NameToLayer("NPC");

                    // For example, "Bike_2" for a level 2 bike, or just "Bike" at level 0.
                    if (item.level > 0)
                        model.name = item.kind.ToString() + "_" + item.level.ToString();
                    else
                        model.name = item.kind.ToString();
                    model.parent = transform;
                    model.GetComponent<Animator>().enabled = false;
                    model.gameObject.layer = this.transform.gameObject.layer;
                    var position = getVector3(pos.position);
                    position.y += VehicleOffsetY[item.kind.ToString()];
                    model.position = position;

                    // Only direct children take the manager's layer; deeper descendants keep their
                    // own.
                    foreach (var child in model)
                    {
                        Transform tf = child as Transform;
                        if (tf != null)
                        {
                            tf.gameObject.layer = transform.gameObject.layer;
                        }
                    }

                    // This sphere is the area where BRVehicleTrigger reacts to the player. Because
                    // isTrigger is set, it does not block movement.
                    SphereCollider sc = model.gameObject.AddComponent<SphereCollider>();
                    if (item.kind == ItemKind.AWD)
                        sc.radius = 2.7f;
                    else if (item.kind == ItemKind.Buggy)
                        sc.radius = 2.3f;
                    else if (item.kind == ItemKind.SmallCar)
                        sc.radius = 2f;
                    else if (item.kind == ItemKind.Gokart)
                        sc.radius = 2.3f;
                    else if (item.kind == ItemKind.PogoStick)
                    {
                        sc.radius = 0.8f;
                        sc.center = new Vector3(0, 0, -0.73f);
                    }
                    else if (item.kind == ItemKind.Bike)
                    {
                        sc.radius = 0.8f;
                        sc.center = new Vector3(0.16f, 0, 0);
                    }
                    else
                    {
                        sc.radius = 0.8f;
                    }
                    sc.isTrigger = true;

                    LODGroup lod = model.GetComponent<LODGroup>();
                    if (lod == null)
                    {
                        lod = model.gameObject.AddComponent<LODGroup>();
                    }

                    // The full model renders until it covers less than 5% of screen height, then
                    // the LOD1 prop renders down to 1%, and below that the vehicle is culled.
                    LOD[] lods = new LOD[2];
                    lods[0] = new LOD(0.05f, GetRenderer(model));
                    lods[1] = new LOD(0.01f, GetRenderer(PropFactory.LoadVehicleLODProp(model, item, "LOD1")));
                    lod.SetLODs(lods);
                    lod.RecalculateBounds();

                    // Vehicle_Id is set below before the trigger's Start runs, and Start needs it
                    // to look up the item.
                    BRVehicleTrigger trigger = model.gameObject.AddComponent<BRVehicleTrigger>();
                    BRMiniMapItem minimapItem = model.gameObject.AddComponent<BRMiniMapItem>();
                    if (minimapItem != null && !MiniMapItemDic.ContainsKey(item.id))
                    {
                        MiniMapItemDic.Add(item.id, minimapItem);
                        minimapItem.CreateBRCommonItem(model.transform, vehehicleSpite, false);
                    }

                    trigger.Vehicle_Id = item.id;
                    // A second model with the same id makes Add throw here.
                    TriggerDic.Add(item.id, model);
                }
            });
        }
    }

    /// <summary>
    /// Returns the skinned renderers first, then the mesh renderers, from tf and its descendants,
    /// or null for a null tf. For example, 2 skinned and 3 mesh renderers give length 5 and three
    /// loop passes: skinned at 0 and 1, mesh at 2 to 4.
    /// </summary>
    private Renderer[] GetRenderer(Transform tf)
    {
        Renderer[] renders = null;
        if (tf != null)
        {
            SkinnedMeshRenderer[] skinMr = tf.GetComponentsInChildren<SkinnedMeshRenderer>();
            MeshRenderer[] mr = tf.GetComponentsInChildren<MeshRenderer>();
            int mrLength = mr != null ? mr.Length : 0;
            int skinLen = skinMr != null ? skinMr.Length : 0;
            int length = mrLength + skinLen;
            renders = new Renderer[length];
            length = mrLength > skinLen ? mrLength : skinLen;
            for (int i = 0; i < length; i++)
            {
                if (i < skinLen)
                {
                    renders[i] = skinMr[i];
                }
                if (i < mrLength)
                {
                    renders[skinLen + i] = mr[i];
                }
            }
        }
        return renders;
    }

    /// <summary>
    /// If the reporting user is riding, they dismount first; then the recorded model is moved and
    /// made active again. An unknown item_id makes the indexer throw.
    /// </summary>
    public void SetVehiclePos(BRVehiclePos posData)
    {
        var player = BRPlayerManager.Instance.GetZenretecPlayer(posData.user_id);
        if (player != null && player.Props != null && player.Props.OnVehicle)
        {
            player.Props.RemoveVehicle(true);
        }
        if (TriggerDic != null)
        {
            Transform model = TriggerDic[posData.item_id];
            if (model != null)
            {
                model.position = getVector3(posData.position);
                model.gameObject.SetActive(true);
            }
        }
    }

    public void UploadVehiclePos(String vehicle_id, Vector3 position)
    {
        UpdateVehiclePosition updateData = new UpdateVehiclePosition(BRPlayerManager.Instance.RoomId);
        updateData.item_id = vehicle_id;
        // Invariant culture keeps '.' as the decimal point, matching getVector3's parse. For
        // example, (1.5, 0, -2) becomes "1.5,0,-2".
        updateData.position = position.x.ToString(CultureInfo.InvariantCulture) + "," + position.y.ToString(CultureInfo.InvariantCulture) + "," + position.z.ToString(CultureInfo.InvariantCulture);
        SocketManager.Instance.SendNetworkMessage(updateData);
    }
}
