/*
 * Drives the NPC shop panel in the shared world. It covers goods laid out in rows, a purchase paid
 * with the coins the server reports, and the seed dialog and juice tab of a shop split by item
 * kind. It also covers the stall counter, which puts goods on, takes them off and reprices them.
 * OpenShop loads the ShopBuy plane and calls Open as a seller's trigger does, while Text, Click
 * and Cell find the panel's children by name through UIManager. Each shop test closes the panel
 * and waits until its children can no longer be found, leaving the world as it was.
 */
using System.Collections.Generic;
using FenbeNex;
using MelvaVo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenretecStaticData;

/// <summary>The NPC shop in the world: its goods, a purchase from the server's coins, the seed and juice tabs.</summary>
public class ShopTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public ShopTests(WorldFixture app)
    {
        this.app = app;
    }

    /// <summary>Opens the shop as its seller's trigger does: the plane, then Open(trigger, data).</summary>
    ShopBuy OpenShop(Shop3DData data)
    {
        ShopBuy shop = UIManager.Instance.LoadPlane(PanelEnum.ShopBuy, LayerEnum.CentreLayer, false).GetComponent<ShopBuy>();
        // The seller is a bare GameObject; one frame then lets the panel lay out its goods.
        shop.Open(new GameObject("Seller"), data);
        Player.Run(1, 10);
        return shop;
    }

    static string Text(string child)
    {
        return UIManager.Instance.GetObject<Text>(PanelEnum.ShopBuy, child).text;
    }

    static void Click(string child)
    {
        UIManager.Instance.GetObject<Button>(PanelEnum.ShopBuy, child).onClick.Invoke();
    }

    static Transform Cell(int row, int cell)
    {
        // Rows are children named Row0, Row1 and so on, and cell is the index of a good within its
        // row.
        return UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "Row" + row).transform.GetChild(cell);
    }

    [Fact]
    public void TheShopListsItsGoodsAndBuysThreeWithTheCoins()
    {
        // Entries are shown in list order, repeats included, so row 0 starts with 20001 and then
        // 20002.
        OpenShop(new Shop3DData
        {
            name = "Builder", desc = "Blocks", typeList = new List<ItemKind> { ItemKind.Block },
            shopItems = new List<string> { "20001", "20002", "20001", "20002", "20001" },
        });
        Assert.Equal("Wood block", Cell(0, 0).GetComponent<ShopGoods>().goodsName.text);
        Assert.Equal("20", Cell(0, 1).GetComponent<ShopGoods>().goodsPrice.text);
        // The second row holds goods in its first cell only, and its unused second cell is hidden.
        Assert.True(Cell(1, 0).gameObject.activeSelf);
        Assert.False(Cell(1, 1).gameObject.activeSelf);
        // Coins come from the server, so the panel shows 1000 only after its reply arrives.
        app.RunUntil(() => Text("Txt_Gold") == "1000", 20);

        Cell(0, 0).GetComponent<Button>().onClick.Invoke();
        Assert.True(UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "ShopTips").activeSelf);
        Assert.Equal("Wood block", Text("Txt_GoodsName"));
        Click("Btn_Plus");
        Click("Btn_Plus");
        // Two presses take the count from 1 to 3, and at 10 coins each the total reads 30.
        Assert.Equal("30", Text("Txt_TotalPrice"));
        Click("Btn_ShopTipsOk");
        // The balance drops by those 30 coins, to 970, once the server has answered the buy.
        app.RunUntil(() => Text("Txt_Gold") == "970", 20);
        Assert.True(app.ServerGot("\"cmd\":\"WcUserTrade.buy\"", "\"item_id\":20001", "\"amount\":3"));
        Assert.Equal(3, Shop3DManager.GetItemAmount("20001"));
        Assert.Equal("Wood block x3", UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "BagRow0").transform.GetChild(0).GetComponentInChildren<Text>().text);

        Click("Btn_Close");
        // Closing destroys the plane; a null lookup of Txt_Gold shows it is gone.
        app.RunUntil(() => UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "Txt_Gold") == null, 5);
    }

    [Fact]
    public void TheSeedDialogShowsTheCropAndTheJuiceTabStartsTheJuiceMaker()
    {
        // With isSplitKind set, the first tab lists only the seed, and the juice item is kept for
        // its own tab.
        OpenShop(new Shop3DData
        {
            name = "Farmer", isSplitKind = true, typeList = new List<ItemKind> { ItemKind.Seed, ItemKind.Juice },
            shopItems = new List<string> { "10001", "10201" },
        });
        Assert.Equal("Carrot seed", Cell(0, 0).GetComponent<ShopGoods>().goodsName.text);
        Assert.False(Cell(0, 1).gameObject.activeSelf);
        Assert.True(UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "ChoiceJuiceNpcFunction").activeSelf);

        Cell(0, 0).GetComponent<Button>().onClick.Invoke();
        Assert.True(UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "ShopSeed").activeSelf);
        Assert.Equal("360", Text("Planting_time_text"));
        Assert.Equal("3 - 5", Text("harvest_text"));
        Assert.Equal("9 - 15", Text("Crops_sale_benefit_text"));
        Click("BtnPlus");
        Assert.Equal("10", Text("Txt_TotalPrice_Seeds"));
        Click("Btn_ShopSeedClose");

        Toggle juice = UIManager.Instance.GetObject<Toggle>(PanelEnum.ShopBuy, "Toggle_juice");
        // Switching the toggle relists the goods for the juice kind.
        juice.isOn = true;
        Assert.Equal("Carrot juice", Cell(0, 0).GetComponent<ShopGoods>().goodsName.text);
        // A juice item opens the juice maker instead of the buy dialog.
        Cell(0, 0).GetComponent<Button>().onClick.Invoke();
        Assert.True(UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "JuiceProduction").activeSelf);
        Assert.Equal("Carrot juice", Text("Txt_JuiceName"));
        Click("BtnBackJuice");
        Click("Btn_Close");
        app.RunUntil(() => UIManager.Instance.GetGameObject(PanelEnum.ShopBuy, "Txt_Gold") == null, 5);
    }

    static T Part<T>(GameObject parent, string name) where T : Component
    {
        // The part is parented without keeping its world position, so it sits under the counter as
        // a plain child.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void TheStallCounterPutsOnTakesOffAndReprices()
    {
        GameObject go = new GameObject("StandCountSetting");
        // Built inactive, so the counter's Unity start-up callbacks wait until it is activated,
        // after every field below has been set.
        go.SetActive(false);
        ZenretecStandCountSetting counter = go.AddComponent<ZenretecStandCountSetting>();
        counter.tex_GoodsPrice = Part<Text>(go, "Price");
        counter.tex_TotalPrice = Part<Text>(go, "Total");
        counter.infd_Count = Part<InputField>(go, "Count");
        counter.btn_PlusCount = Part<Button>(go, "PlusCount");
        counter.btn_MinusCount = Part<Button>(go, "MinusCount");
        counter.btn_PlusPrice = Part<Button>(go, "PlusPrice");
        counter.btn_OK = Part<Button>(go, "OK");
        counter.btn_CancleOrOff = Part<Button>(go, "Off");
        ItemData wood = ItemManager.main.GetItemDataById("20001");
        StoreGoodsItem shelf = go.AddComponent<StoreGoodsItem>();
        // The shelf's own bag data supplies the unique_id that the submitted result carries.
        shelf.BagItemData = new BagItemData { slot_id = 2, item_id = "20001", amount = 4, unique_id = "u1" };
        BagItemData submitted = null;
        System.Action<ItemData, BagItemData, object> submit = (item, data, param) => submitted = data;

        // PutOn with 5 of the item in the bag: the price starts unset and shows as --.
        counter.Open(wood, new BagItemData { item_id = "20001", amount = 5 }, shelf, submit, ZenretecStandCountSetting.PanelName.PutOn);
        Player.Run(1, 10);
        Assert.Equal("--", counter.tex_GoodsPrice.text);
        counter.btn_PlusCount.onClick.Invoke();
        counter.btn_PlusCount.onClick.Invoke();
        Assert.Equal("30", counter.tex_TotalPrice.text);
        counter.btn_OK.onClick.Invoke();
        Assert.Equal(7, submitted.amount);
        Assert.Equal(10, submitted.price);
        Assert.Equal("u1", submitted.unique_id);

        counter.Open(wood, new BagItemData { item_id = "20001", amount = 10, price = 12 }, shelf, submit, ZenretecStandCountSetting.PanelName.PutOff);
        counter.btn_MinusCount.onClick.Invoke();
        counter.btn_MinusCount.onClick.Invoke();
        counter.btn_OK.onClick.Invoke();
        Assert.Equal(2, submitted.amount);
        counter.Open(wood, new BagItemData { item_id = "20001", amount = 10, price = 12 }, shelf, submit, ZenretecStandCountSetting.PanelName.PutOff);
        // Off asks for confirmation in the common tips dialog, and its OK takes off the whole
        // amount of 10.
        counter.btn_CancleOrOff.onClick.Invoke();
        UIManager.Instance.GetObject<Button>(PanelEnum.CommonTips, "Btn_Ok").onClick.Invoke();
        Assert.Equal(10, submitted.amount);

        // Update keeps the amount of 4 and raises the price one step, from 12 to 13.
        counter.Open(wood, new BagItemData { item_id = "20001", amount = 4, price = 12 }, shelf, submit, ZenretecStandCountSetting.PanelName.Update);
        counter.btn_PlusPrice.onClick.Invoke();
        counter.btn_OK.onClick.Invoke();
        Assert.Equal(13, submitted.price);
        Assert.Equal(4, submitted.amount);
        Object.Destroy(go);
    }
}
