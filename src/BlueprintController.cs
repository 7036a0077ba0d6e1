/*
 * Builds a block blueprint from a JSON config and tracks how the player fills it in. InitBlueprint
 * loads the config, selects the target blueprint's item list and spawns one prefab per item, named
 * after the item, under this object. Raycast hits map back to items by that object name.
 * OnCheckBlueprintBluck judges whether a hit cell can be built. OnCreateBlueprintBluck marks the
 * cell built and swaps in its block material; once a whole row is built, it makes the row above
 * solid. The item list and the spawned object list are shared state matched by name, so
 * InitBlueprint must run before any check or build call.
 */
using CharacterSpace;
using System.Collections.Generic;
using UnityEngine;
using FenreLin.Language;
using DG.Tweening;
using MapCopySpace;
using BlockSpace;

public class BlueprintController : SingletonBehaviour<BlueprintController>
{
    public List<Material> blueprintMaterial;
    public GameObject blueprintPrefab;

    List<GameObject> blueprintObjList = new List<GameObject>();
    List<BlueprintItemData> blueprintDataList = new List<BlueprintItemData>();

    /// <summary>
    /// Maps each blueprint name to its deserialized data and is replaced on every InitBlueprint
    /// call.
    /// </summary>
    public Dictionary<string, BlueprintData> blueprintDataPool = new Dictionary<string, BlueprintData>();
    public static RoleAttribute roleAttribute;

    /// <summary>
    /// Local player, looked up by the current user ID in Start, or on the first check if it is
    /// still null then.
    /// </summary>
    private ZenretecPlayer mySelf;

    void Start()
    {
        if (mySelf == null)
        {
            mySelf = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID);
        }
    }

    protected override void OnDestroy()
    {
        mySelf = null;
        roleAttribute = null;
        blueprintPrefab = null;
        if (blueprintObjList != null) { blueprintObjList.Clear(); }
        if (blueprintMaterial != null) { blueprintMaterial.Clear(); }
        if (blueprintDataPool != null) { blueprintDataPool.Clear(); }
        if (blueprintDataList != null) { blueprintDataList.Clear(); }

        base.OnDestroy();
    }

    public void InitBlueprint(QuestConfigData questData, GameInstanceConfigData instanceData)
    {
        InitBlueprintDataPool(instanceData.target);
    }

    /// <summary>
    /// Returns NotBuild when the hit object is not a blueprint item or is already built. Without
    /// isCheck it returns Normal. With isCheck it returns Normal only when the held prop's
    /// attribute name equals the block's material name. For example, a Rock cell with a held "Rock"
    /// prop gives Normal, while a held "Soil" prop, or no held prop, gives RePlaceMaterials.
    /// </summary>
    public BluePrintState OnCheckBlueprintBluck(RaycastHit target, bool isCheck = false)
    {
        var tempCube = GetCurrentBlueprintData(target.collider.gameObject.name);
        if (tempCube != null && !tempCube.isBuilding)
        {

            if (isCheck)
            {
                if (mySelf == null)
                {
                    mySelf = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID);
                }
                // HoldProp is tested first so UseProp is not read when nothing is held.
                if (mySelf.Props.HoldProp && SwitchMaterial(tempCube.block) == mySelf.UseProp.currentUseProp.attribute.name)
                {
                    return BluePrintState.Normal;
                }
            }
            else
            {
                return BluePrintState.Normal;
            }

            return BluePrintState.RePlaceMaterials;
        }
        return BluePrintState.NotBuild;
    }


    /// <summary>
    /// Marks the hit item built and shows its block material loaded from Resources. It then unlocks
    /// the next row if this one is finished. When no unbuilt item remains, it shows the completion
    /// tip.
    /// </summary>
    public void OnCreateBlueprintBluck(RaycastHit target)
    {
        var tempCube = GetCurrentBlueprintData(target.collider.gameObject.name);
        if (tempCube != null)
        {
            tempCube.isBuilding = true;
            var tempObj = GetCurrentBlueprintGameObject(target.collider.gameObject.name);
            if (tempObj != null)
            {
                MeshRenderer box = tempObj.GetComponent<MeshRenderer>();
                if (box != null)
                {
                    box.material = Resources.Load("Export/RawMaterial/BlueprintMaterial/" + SwitchMaterial(tempCube.block), typeof(Material)) as Material;
                }
            }
            // CheckBlueprintData is true while another cell on this row is unbuilt, so the row
            // above unlocks only after the last cell of the row is built.
            if (!CheckBlueprintData(tempCube))
            {
                UpdataBlueprintData(tempCube);
            }
        }
        // True means some item is still unbuilt, so the completion tip is skipped.
        if (CheckBlueprintAllData())
        {
            Debug.Log("Not completed");
            return;
        }
        TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.CommonTips, "2"), LanguangeEx.Lang(this, PanelEnum.CommonTips, "7"), () =>
         {

         }, null, LanguangeEx.Lang(this, PanelEnum.CommonTips, "8"), "", true, true, true, true);
    }


    private void OnCallBack(GameObject obj)
    {
        if (obj != null)
            return;
    }

    /// <summary>
    /// 绘制蓝图
    /// </summary>
    /// <param name="name"></param>
    private void UpdateBlueprint(string name)
    {
        var tempCube = GetCurrentBlueprintData(name);
        if (tempCube != null)
        {
            tempCube.isBuilding = true;

            // 设置道具数量
            ItemManager.main.UseItem(false, mySelf.UseProp.currentUseProp.attribute.kind, (reslut) =>
            {

            }, mySelf.UseProp.currentUseProp.attribute.color, mySelf.UseProp.currentUseProp.attribute.level);

            var tempObj = GetCurrentBlueprintGameObject(name);
            if (tempObj != null)
            {
                MeshRenderer box = tempObj.GetComponent<MeshRenderer>();
                if (box != null)
                {
                    box.material = Resources.Load("Export/RawMaterial/BlueprintMaterial/" + SwitchMaterial(tempCube.block), typeof(Material)) as Material;
                }
            }
            if (!CheckBlueprintData(tempCube))
            {
                UpdataBlueprintData(tempCube);
            }
        }
        if (CheckBlueprintAllData())
        {
            Debug.Log("Not completed");
            return;
        }
        Debug.Log("It's done");
    }


    /// <summary>
    /// The blueprint name selects which config entry gets spawned; a JSON result of null leaves the
    /// scene without blueprint objects.
    /// </summary>
    private void InitBlueprintDataPool(string bluerprintName)
    {
        if (blueprintDataPool == null) { blueprintDataPool = new Dictionary<string, BlueprintData>(); }
        TextAsset textAsset = ResourceManager.Load<TextAsset>("Config/BlueprintConfig");
        if (textAsset != null)
        {
            blueprintDataPool.Clear();
            blueprintDataPool = Json.DeserializeJson<Dictionary<string, BlueprintData>>(textAsset.text);
            if (blueprintDataPool != null)
                CreateBlueprintModel(bluerprintName);
        }

    }

    /// <summary>
    /// 创建蓝图模型
    /// </summary>
    /// <param name="currrenBlueprintName"></param>
    private void CreateBlueprintModel(string currrenBlueprintName)
    {
        if (blueprintDataList == null) { blueprintDataList = new List<BlueprintItemData>(); }
        blueprintDataList.Clear();
        // The list is taken by reference from the pool, so isBuilding and blueprintLayer changes
        // also alter the pool's entries.
        blueprintDataList = CheckBlueprintDataPool(currrenBlueprintName);
        if (blueprintDataList != null)
        {
            for (int i = 0; i < blueprintDataList.Count; i++)
            {
                GameObject obj = GameObject.Instantiate(blueprintPrefab);
                if (obj != null)
                {
                    obj.transform.SetParent(this.gameObject.transform);
                    obj.SetActive(true);
                    obj.transform.localScale = Vector3.one;
                    // Positions are local to this object, so moving the controller moves the whole
                    // blueprint.
                    obj.transform.localPosition = new Vector3((float)blueprintDataList[i].x, (float)blueprintDataList[i].y, (float)blueprintDataList[i].z);
                    // The name is the key that raycast hits use to find this item's data and
                    // object again.
                    obj.name = blueprintDataList[i].blueprintItemName;

                    BoxCollider box = obj.GetComponent<BoxCollider>();
                    MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
                    // The ground row (y == 0) and items already marked Chunk start solid on the
                    // Chunk layer; the trigger of every other item is left unchanged.
                    if (blueprintDataList[i].blueprintLayer == "Chunk" || blueprintDataList[i].y == 0)
                    {
                        mesh.material = blueprintMaterial[0];
                        blueprintDataList[i].blueprintLayer = "Chunk";
                        obj.layer = LayerMask.NameToLayer("Chunk");
                        box.isTrigger = false;
                    }
                    else
                        mesh.material = blueprintMaterial[1];
                    obj.tag = "Untagged";
                    blueprintObjList.Add(obj);
                }
            }
        }

    }


    /// <summary>
    /// 检测蓝图数据池
    /// </summary>
    /// <param name="currrenBlueprintName"></param>
    /// <returns></returns>
    private List<BlueprintItemData> CheckBlueprintDataPool(string currrenBlueprintName)
    {
        if (blueprintDataPool != null && blueprintDataPool.ContainsKey(currrenBlueprintName))
        {
            return blueprintDataPool[currrenBlueprintName].blueprintItemData;
        }
        return null;
    }


    /// <summary>
    /// 获取蓝图数据
    /// </summary>
    /// <param name="objName"></param>
    /// <returns></returns>
    public BlueprintItemData GetCurrentBlueprintData(string objName)
    {
        if (blueprintDataList != null)
        {
            for (int i = 0; i < blueprintDataList.Count; i++)
            {
                if (blueprintDataList[i].blueprintItemName == objName)
                {
                    return blueprintDataList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 获取蓝图物体
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private GameObject GetCurrentBlueprintGameObject(string name)
    {
        if (blueprintObjList != null)
        {
            for (int i = 0; i < blueprintObjList.Count; i++)
            {
                if (blueprintObjList[i].name == name)
                {
                    return blueprintObjList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 更新蓝图数据
    /// </summary>
    /// <param name="data"></param>
    private void UpdataBlueprintData(BlueprintItemData data)
    {
        if (blueprintDataList != null)
        {
            for (int i = 0; i < blueprintDataList.Count; i++)
            {
                if (blueprintDataList[i].y == data.y + 1)
                {
                    // 设置蓝图物体的层级属性为Chunk类型
                    blueprintDataList[i].blueprintLayer = "Chunk";
                    GameObject obj = GetCurrentBlueprintGameObject(blueprintDataList[i].blueprintItemName);
                    if (obj != null)
                    {
                        obj.layer = LayerMask.NameToLayer("Chunk");
                        BoxCollider box = obj.GetComponent<BoxCollider>();
                        if (box != null)
                        {
                            box.isTrigger = false;
                        }
                        MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
                        if (mesh != null)
                        {
                            mesh.material = blueprintMaterial[0];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 检测蓝图数据是否全部更新
    /// </summary>
    /// <returns></returns>
    protected bool CheckBlueprintAllData()
    {
        if (blueprintDataList != null)
        {
            for (int i = 0; i < blueprintDataList.Count; i++)
            {
                if (!blueprintDataList[i].isBuilding)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检测蓝图数据是否更新
    /// </summary>
    /// <param name="data"></param>
    /// <returns>ture/false</returns>
    private bool CheckBlueprintData(BlueprintItemData data)
    {
        if (blueprintDataList != null)
        {
            for (int i = 0; i < blueprintDataList.Count; i++)
            {
                if (blueprintDataList[i].y == data.y && blueprintDataList[i].blueprintItemName != data.blueprintItemName && !blueprintDataList[i].isBuilding)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The returned name serves as the Resources material file name and is compared with the held
    /// prop's attribute name; any unlisted block falls back to "Grass".
    /// </summary>
    private string SwitchMaterial(BlockBase block)
    {
        switch (block)
        {
            case BlockBase.Grass:
                return "Grass";
            case BlockBase.Rock:
                return "Rock";
            case BlockBase.Soil:
                return "Soil";
            default:
                return "Grass";
        }
    }
}
