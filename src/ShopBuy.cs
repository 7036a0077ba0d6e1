/*
 * Runs an NPC shop window that lists the shop's goods in a paged grid and the player's matching
 * bag items in a second paged grid. Open takes the trigger object and a Shop3DData, builds the
 * item list (per kind for split-kind shops), and chunks it into rows for the roll lists. Clicking
 * a goods cell either opens a quantity dialog (a seed variant or a generic one) or, on the juice
 * tab, hands the item id to JuiceMaker. The plus, minus and text inputs all edit the shared
 * needNum, which is clamped to 1–999, and confirming calls Shop3DManager.BuyItems. OnCloseComplete
 * resets the selection, unsubscribes from the manager and destroys the panel.
 */
using System;
using System.Collections.Generic;
using CustomUI;
using DG.Tweening;
using FarmClass;
using UnityEngine;
using UnityEngine.UI;
using MelvaVo;
using FenbeNex;
using ZenretecStaticData;
using FenreLin;
using FenreLin.UI;


public class ShopBuy : Window
{
	/// <summary>
	/// True while clicks in the goods grid open a buy dialog; false on the juice tab, where clicks
	/// go to JuiceMaker instead. Each row also receives it to choose how it draws its cells.
	/// </summary>
	[HideInInspector]
	public bool onSellPanel = true;
	public CustomInputField inputNumber;
	public CustomInputField inputSeedNumber;
	/// <summary>
	/// Cells per row: four in the goods grid, five in the bag grid. For example, nine goods become
	/// rows of 4, 4 and 1, so three rows.
	/// </summary>
	private const int LENGTH = 4;
	private const int BAG_LENGTH = 5;
	/// <summary>
	/// Rebuilt by UpdataItem and UpDateBag; the outer index is the row index that the roll lists
	/// pass back to the page callbacks.
	/// </summary>
	private List<List<string>> shopData2DList = new List<List<string>>();
	private List<List<BagItemData>> bagData2DList = new List<List<BagItemData>>();
	private UIRollListPage rollList;
	private UIRollListPage bagRollList;
	private UnityEngine.UI.ScrollRect shopGoodsScrollrect;
	private RectTransform shopGoodsParentRect;
	private Shop3DData shopData;
	private List<string> itemList;
	/// <summary>
	/// Item and quantity of the open dialog, read when the purchase is confirmed; OnCloseComplete
	/// resets both.
	/// </summary>
	private string selectItemId = "";
	private int needNum = 1;
	private GameObject goodsListObj;
	private GameObject juiceMakerPanel;
	/// <summary>
	/// Guards the one-time widget lookup in Init. It is cleared on close because the panel is
	/// destroyed then.
	/// </summary>
	private bool isInitComplete;
	/// <summary>
	/// Chooses whether the quantity handlers update the seed dialog's texts or the generic dialog's
	/// texts.
	/// </summary>
	private bool isSaleSeeds;

	protected override void OnDestroy()
	{
		this.shopGoodsParentRect = null;
		this.rollList = null;
		this.bagRollList = null;
		this.inputNumber = null;
		this.inputSeedNumber = null;
		this.shopGoodsScrollrect = null;
		this.juiceMakerPanel = null;
		this.goodsListObj = null;
		if (this.itemList != null)
		{
			this.itemList.Clear();
		}
		if (this.shopData2DList != null)
		{
			this.shopData2DList.Clear();
		}
		if (this.bagData2DList != null)
		{
			this.bagData2DList.Clear();
		}
		base.OnDestroy();
	}

	/// <summary>
	/// If Open has already run Init, the dialog hiding here is skipped so the layout that Open set
	/// up is kept.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if (!isInitComplete)
		{
			SetPlane(false);
		}

		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_Close", this, UIEventType.mouseClick, OnClose);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_ShopTipsClose", this, UIEventType.mouseClick, OnBtnTipsClosen);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_ShopSeedClose", this, UIEventType.mouseClick, OnBtnTipsClosen);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_ShopTipsOk", this, UIEventType.mouseClick, OnStoreTipsOk);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_ShopSeedsOk", this, UIEventType.mouseClick, OnStoreTipsOk);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_Plus", this, UIEventType.mouseClick, OnBtnTipsPlus);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_Minus", this, UIEventType.mouseClick, OnBtnTipsMinus);

		// Both name pairs use the same handlers, so whichever plus and minus buttons are pressed,
		// they change the one shared needNum.
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "BtnPlus", this, UIEventType.mouseClick, OnBtnTipsPlus);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "BtnMinus", this, UIEventType.mouseClick, OnBtnTipsMinus);

		// All three toggles share one handler, which tells them apart by GameObject name.
		UIManagerEx.AddTogEvt(UIManager.Instance, myPanelName, "Toggle_sell", OnChooseSellJuice);
		UIManagerEx.AddTogEvt(UIManager.Instance, myPanelName, "Toggle_juice", OnChooseSellJuice);
		UIManagerEx.AddTogEvt(UIManager.Instance, myPanelName, "Toggle_fruit", OnChooseSellJuice);
		UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "BtnBackJuice", this, UIEventType.mouseClick, OnBackJuice);

		inputNumber.OnSelectEvent += ZenretecKeyBoard.OnActiveCustionInputFiled;
		inputSeedNumber.OnSelectEvent += ZenretecKeyBoard.OnActiveCustionInputFiled;

		inputNumber.onValueChanged.AddListener(OnInputChangeNumber);
		inputSeedNumber.onValueChanged.AddListener(OnInputChangeNumber);
	}

	/// <summary>
	/// Widget lookups and page-button wiring run once per panel instance. AddEvent runs on every
	/// call, and one RemoveEvent in OnCloseComplete balances it.
	/// </summary>
	private void Init()
	{
		if (!isInitComplete)
		{
			rollList = UIManager.Instance.GetObject<UIRollListPage>(myPanelName, "BuyGoodsList");
			bagRollList = UIManager.Instance.GetObject<UIRollListPage>(myPanelName, "BackpackGoodsList");
			UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_PageUp", this, UIEventType.mouseClick, rollList.OnPageUp);
			UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_PageDown", this, UIEventType.mouseClick, rollList.OnPageDown);
			UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_BagPageUp", this, UIEventType.mouseClick, bagRollList.OnPageUp);
			UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_BagPageDown", this, UIEventType.mouseClick, bagRollList.OnPageDown);
			// The scroll rect and the goods roll list are found on the same object.
			shopGoodsScrollrect = UIManager.Instance.GetObject<UnityEngine.UI.ScrollRect>(myPanelName, "BuyGoodsList");
			shopGoodsParentRect = UIManager.Instance.GetObject<RectTransform>(myPanelName, "GoodsLayout");
			goodsListObj = UIManagerEx.GetGameObject(UIManager.Instance, myPanelName, "ShopGoodsList");
			juiceMakerPanel = UIManagerEx.GetGameObject(UIManager.Instance, myPanelName, "JuiceProduction");
		}
		AddEvent();
		isInitComplete = true;
	}

	private void AddEvent()
	{
		// closeShopPlane closes this window; updateBagAll redraws the bag.
		Shop3DManager.Instance.closeShopPlane += NotifyClose;
		Shop3DManager.Instance.updateBagAll += UpDateBag;
	}

	private void RemoveEvent()
	{
		Shop3DManager.Instance.closeShopPlane -= NotifyClose;
		Shop3DManager.Instance.updateBagAll -= UpDateBag;
	}

	/// <summary>
	/// args[0] must be the trigger GameObject and args[1] a Shop3DData; both are cast directly.
	/// Init must run first because the code below uses the widgets it finds.
	/// </summary>
	public override void Open(params object[] args)
	{
		base.Open();
		Init();
		currentTrigger = (GameObject)args[0];
		PlaySound.PlaySoundShowPopup();
		shopData = (Shop3DData)args[1];
		SetHeadIcon(shopData.icon);
		SetStoreDescribe(shopData.desc);
		SetNpcName(shopData.name);
		SetShopNatice(true);
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ChoiceJuiceNpcFunction", false);
		juiceMakerPanel.SetActive(false);
		goodsListObj.SetActive(true);
		// Puts the goods content back at its origin, so each opening starts at the top of the
		// grid.
		shopGoodsParentRect.localPosition = new Vector2(0, 0);
		shopGoodsScrollrect.gameObject.SetActive(true);
		onSellPanel = true;
		// Split-kind shops open on the first kind in typeList, and shops that include Juice also
		// show the toggle group.
		if (shopData.isSplitKind)
		{
			if (shopData.typeList.Contains(ItemKind.Juice))
			{
				UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ChoiceJuiceNpcFunction", true);
			}
			itemList = shopData.shopItemsByKind(shopData.typeList[0]);
		}
		else
		{
			itemList = shopData.shopItems;
		}
		// Builds the grid, shows the Store view, and draws the bag from the BagData the manager
		// already holds, then asks the manager for bag data.
		UpdataItem();
		SetPlane(true);
		UpDateBag();
		Shop3DManager.Instance.GetBagData();
	}

	/// <summary>
	/// Juice shops have Toggle_sell turned back on. The selection is reset, manager events are
	/// removed and the panel is destroyed; seller-type shops then dispatch GuideBuySeller.
	/// </summary>
	protected override void OnCloseComplete()
	{
		base.OnCloseComplete();
		if (!shopData.IsNll && shopData.typeList != null && shopData.typeList.Contains(ItemKind.Juice))
		{
			UIEx.SetIsOn(UIManagerEx.GetGameObject(UIManager.Instance, myPanelName, "Toggle_sell"), true);
		}
		selectItemId = "";
		needNum = 1;
		isInitComplete = false;
		RemoveEvent();
		UIManager.Instance.DestroyPlane(PanelEnum.ShopBuy);

		if (shopData.shopNpcType == ShopNpcType.seller)
		{
			EventDispatcher.Instance.DispatchEvent(CommonEventType.GuideBuySeller, null);
		}
	}
	#region Btns
	private void NotifyClose()
	{
		Close();
	}

	/// <summary>
	/// Resets the quantity and both input fields before closing.
	/// </summary>
	private void OnClose(GameObject go)
	{
		needNum = 1;
		inputNumber.text = needNum.ToString();
		inputSeedNumber.text = needNum.ToString();
		Close();
	}

	/// <summary>
	/// Cancel in either dialog returns to the goods grid and redraws the bag.
	/// </summary>
	private void OnBtnTipsClosen(GameObject go)
	{
		SetShopActive(true);
		SetShopNatice(true);
		UpDateBag();
	}

	/// <summary>
	/// Returns to the grid and buys needNum of the selected item; an unknown id buys nothing.
	/// </summary>
	private void OnStoreTipsOk(GameObject go)
	{
		SetShopActive(true);
		ItemData itemData = ItemManager.main.GetItemDataById(selectItemId);
		if (!itemData.IsNull)
		{
			Shop3DManager.Instance.BuyItems(itemData, needNum, 0);
		}
	}

	/// <summary>
	/// Empty or non-numeric text becomes 1, and out-of-range numbers are clamped later by
	/// CheckNumber. For example, "abc" gives 1, "1500" gives 999 and "-3" gives 1, but only while
	/// the selected id resolves to an item.
	/// </summary>
	private void OnInputChangeNumber(string arg0)
	{
		int result = 0;
		if (arg0 == null || arg0 == "" || !Int32.TryParse(arg0, out result))
		{
			arg0 = "1";
		}

		needNum = int.Parse(arg0);
		SetChangeNeedNum(isSaleSeeds);
	}

	/// <summary>
	/// No clamp is applied here; SetChangeNeedNum clamps afterwards, so minus at 1 gives 0, which
	/// becomes 1, and plus at 999 gives 1000, which becomes 999.
	/// </summary>
	private void OnBtnTipsPlus(GameObject go)
	{
		needNum += 1;
		SetChangeNeedNum(isSaleSeeds);
	}

	private void OnBtnTipsMinus(GameObject go)
	{
		needNum -= 1;
		SetChangeNeedNum(isSaleSeeds);
	}

	/// <summary>
	/// Passed to every goods row as the cell click callback. On the sell tab it opens a dialog for
	/// the item; on the juice tab it opens the juice maker.
	/// </summary>
	private void OnClick(string itemId, int num = 0)
	{ 
		if (onSellPanel)
		{
			needNum = 1;
			selectItemId = itemId;
			ItemData _itemData = ItemManager.main.GetItemDataById(selectItemId);
			if (!_itemData.IsNull)
			{
				// Seeds get their own dialog, which shows growth and harvest data from the farm
				// plant table.
				if (_itemData.kind == ItemKind.Seed)
				{
					isSaleSeeds = true;
					SetShopActive(false, true);
					// The seed id is parsed with int.Parse, so it must be a numeric string or a
					// FormatException is thrown.
					PlantSeeds _plantData = SingletonBehaviour<FarmPlantManager>.Instance.GetPlantSeedsBySeedId(int.Parse(_itemData.id));
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_SeedsName", _itemData.name);
					UIManagerEx.Txt(UIManager.Instance, PanelEnum.ShopBuy, "Txt_SaleSeedsNum", Shop3DManager.GetItemAmount(_itemData.id).ToString());
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_TotalPrice_Seeds", _itemData.price_buy.ToString());
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_StoreSeedsPrice", _itemData.price_buy.ToString());
					// Growth time is the sum of the three stage times.
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Planting_time_text", (_plantData.time_leaves + _plantData.time_small + _plantData.time_final).ToString());
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "harvest_text", _plantData.ripe_amount + " - " + _plantData.ripe_max_amount);
					ItemData _ripeItemData = ItemManager.main.GetItemDataById(_plantData.ripe_id.ToString());
					if (!_ripeItemData.IsNull)
					{
						// Profit range is harvest count times the crop's sell price. For example,
						// amounts 2–4 at a price of 10 show "20 - 40".
						UIManagerEx.Txt(UIManager.Instance, myPanelName, "Crops_sale_benefit_text", (_plantData.ripe_amount * _ripeItemData.price_sell) + " - " + (_plantData.ripe_max_amount * _ripeItemData.price_sell));
						UIManagerEx.SetImage(UIManager.Instance, myPanelName, "product_image", UIManager.Instance.GetIcon(_ripeItemData.GetIconPath()));
					}
					UIManagerEx.SetImage(UIManager.Instance, myPanelName, "Img_SeessIcon", UIManager.Instance.GetIcon(_itemData.GetIconPath()));
					inputSeedNumber.text = needNum.ToString();
				}
				else
				{
					isSaleSeeds = false;
					SetShopActive(false, false);
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_GoodsName", _itemData.name);
					UIManagerEx.Txt(UIManager.Instance, PanelEnum.ShopBuy, "Txt_BuyOrSellGoodsNum", Shop3DManager.GetItemAmount(_itemData.id).ToString());
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_TotalPrice", CommonTools.FormatNumToMoney(_itemData.price_buy));
					UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_StoreGoodsPrice", CommonTools.FormatNumToMoney(_itemData.price_buy));
					UIManagerEx.SetImage(UIManager.Instance, myPanelName, "Img_GoddsIcon", UIManager.Instance.GetIcon(_itemData.GetIconPath()));
					inputNumber.text = needNum.ToString();
				}
			}

			PlaySound.PlaySoundClickButton();
			SetShopNatice(false);
		}
		else
		{
			if (goodsListObj != null && juiceMakerPanel != null)
			{
				goodsListObj.SetActive(false);
				juiceMakerPanel.SetActive(true);
				juiceMakerPanel.transform.parent.GetComponent<JuiceMaker>().Initialize(itemId);
				PlaySound.PlaySoundClickButton();
			}
		}
	}

	/// <summary>
	/// Only the toggle that turns on is handled. Toggle_juice lists Juice items in juice-maker
	/// mode, Toggle_fruit lists Crop and Toggle_sell lists Juice for buying; any other name falls
	/// back to All.
	/// </summary>
	private void OnChooseSellJuice(bool value, GameObject go)
	{
		if (value)
		{
			UIManagerEx.SetActive(UIManager.Instance, myPanelName, "JuiceProduction", false);
			if (!goodsListObj.activeSelf)
			{
				goodsListObj.SetActive(true);
			}
			onSellPanel = true;
			ItemKind _type = ItemKind.All;
			switch (go.name)
			{
				case "Toggle_juice":
					onSellPanel = false;
					_type = ItemKind.Juice;
					break;
				case "Toggle_fruit":
					_type = ItemKind.Crop;
					break;
				case "Toggle_sell":
					_type = ItemKind.Juice;
					break;
			}
			
			// A kind with no list empties the current itemList, so the grid is redrawn with no
			// rows.
			if (shopData.shopItemsByKind(_type) != null)
			{
				itemList = shopData.shopItemsByKind(_type);
			}
			else
			{
				itemList.Clear();
			}
			UpdataItem();
		}
	}

	/// <summary>
	/// Returns from the juice maker to the goods grid without changing the tab.
	/// </summary>
	private void OnBackJuice(GameObject go)
	{
		goodsListObj.SetActive(true);
		juiceMakerPanel.SetActive(false);
	}
	#endregion
	#region Shop
	private void SetHeadIcon(string itemId)
	{
		UIManagerEx.SetImage(UIManager.Instance, myPanelName, "Img_StoreIcon", UIManager.Instance.GetIcon(itemId));
	}

	private void SetNpcName(string _name)
	{
		// The name is used as a key into the language table's QuestNPCName section.
		UIManager.Instance.GetObject<UnityEngine.UI.Text>(myPanelName, "Txt_NpcName").text = LanguageManager.Instance.GetLanguageValue(PanelEnum.QuestNPCName, _name);
	}

	private void SetStoreDescribe(string describe)
	{
		UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_StoreDescribe", describe);
	}

	private void SetGlod(int value)
	{
		UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_Gold", value.ToString());
	}

	/// <summary>
	/// Clamps needNum, then writes total = price_buy × needNum into the active dialog. For example,
	/// a price of 25 and a quantity of 4 show 100. Writing the text back makes the field show the
	/// clamped value. If the selected id is unknown, nothing changes, clamping included.
	/// </summary>
	private void SetChangeNeedNum(bool isSaleSeeds)
	{
		ItemData _data = ItemManager.main.GetItemDataById(selectItemId);
		if (!_data.IsNull)
		{
			CheckNumber();
			if (isSaleSeeds)
			{
				UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_TotalPrice_Seeds", (_data.price_buy * needNum).ToString());
				inputSeedNumber.text = needNum.ToString();
			}
			else
			{
				UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_TotalPrice", (_data.price_buy * needNum).ToString());
				inputNumber.text = needNum.ToString();
			}
		}
	}
	#endregion

	#region UpdatePage
	/// <summary>
	/// Page buttons are reset to page 1 of 1; the roll list then reports real counts through
	/// UpdatePageNumber. A null itemList leaves the previous rows in place.
	/// </summary>
	private void UpdataItem()
	{
		SetShopPageUpAndDownSate(1, 1);
		if (itemList != null)
		{
			int _it = 0;
			int _theline = 0;

			shopData2DList.Clear();
			foreach (string _itemId in itemList)
			{
				// Integer division maps item index to row. For example, index 5 with four per row
				// lands in row 1.
				_theline = _it / LENGTH;
				if (shopData2DList.Count <= _theline)
				{
					shopData2DList.Add(new List<string>());
				}
				shopData2DList[_theline].Add(_itemId);
				_it++;
			}
			rollList.InitListPage(shopData2DList.Count, UpdatePageData, UpdatePageNumber);
		}
	}

	/// <summary>
	/// Called by the roll list for each row slot: an in-range index is filled from its row, and any
	/// other index is hidden.
	/// </summary>
	private void UpdatePageData(Transform item, int index)
	{
		if (shopData2DList.Count > index && index >= 0)
		{
			item.gameObject.SetActive(true);
			item.GetComponent<ShopCurrentGoods>().UpdateArray(shopData2DList[index].ToArray(), OnClick, onSellPanel);
		}
		else
		{
			item.gameObject.SetActive(false);
		}
	}

	private void UpdatePageNumber(int currentPage, int totalPage)
	{
		SetShopPageUpAndDownSate(currentPage, totalPage);
	}

	/// <summary>
	/// Takes an object parameter so it fits the updateBagAll event. It refreshes the juice maker's
	/// materials, shows coins, and rebuilds the bag rows of five from inventory filtered by the
	/// shop's kinds. An empty inventory clears the rows but does not re-initialise the bag roll
	/// list.
	/// </summary>
	private void UpDateBag(object _data = null)
	{
		juiceMakerPanel.transform.parent.GetComponent<JuiceMaker>().RefushMaterial();
		SetBagPageUpAndDownSate(1, 1);
		bagData2DList.Clear();
		BagData _bagDatas = Shop3DManager.BagData;
		if (_bagDatas != null)
		{
			SetGlod(_bagDatas.coins);
			if (_bagDatas.inventory != null && _bagDatas.inventory.Count > 0)
			{
				List<BagItemData> _tmpBagItemdatas = new List<BagItemData>();
				GetNeedBagDatas(ref _tmpBagItemdatas, shopData.typeList, _bagDatas.inventory);
				int _it = 0;
				int _theline = 0;
				foreach (BagItemData _item in _tmpBagItemdatas)
				{
					_theline = _it / BAG_LENGTH;
					if (this.bagData2DList.Count <= _theline)
					{
						this.bagData2DList.Add(new List<BagItemData>());
					}
					this.bagData2DList[_theline].Add(_item);
					_it++;
				}
				bagRollList.InitListPage(this.bagData2DList.Count, UpdateBagPageData, UpdateBagPageNumber, false);
			}
		}
	}


	private void UpdateBagPageData(Transform item, int index)
	{
		if (bagData2DList.Count > index && index >= 0)
		{
			item.gameObject.SetActive(true);
			item.GetComponent<BagCurrentPageGoods>().UpdateArray(bagData2DList[index].ToArray());
		}
		else
		{
			item.gameObject.SetActive(false);
		}
	}

	private void UpdateBagPageNumber(int currentPage, int totalBagPage)
	{
		SetBagPageUpAndDownSate(currentPage, totalBagPage);
	}

	/// <summary>
	/// Appends to list every bag entry whose item kind is in typeList. Block items are kept only at
	/// level 1000 or below. Kinds not in typeList are kept when typeList contains All, with no
	/// level check. Entries whose id resolves to no item are skipped.
	/// </summary>
	private void GetNeedBagDatas(ref List<BagItemData> list, List<ItemKind> typeList, List<BagItemData> list1)
	{
		foreach (BagItemData _bagData in list1)
		{
			ItemData _itemData = ItemManager.main.GetItemDataById(_bagData.item_id);
			if (!_itemData.IsNull)
			{
				if (typeList.Contains(_itemData.kind))
				{
					if (_itemData.kind == ItemKind.Block)
					{
						if (_itemData.level <= 1000)
						{
							list.Add(_bagData);
						}
					}
					else
					{
						list.Add(_bagData);
					}
				}
				else if (typeList.Contains(ItemKind.All))
				{
					list.Add(_bagData);
				}
			}
		}
	}

	#endregion
	#region Plane
	/// <summary>
	/// Resets the quantity and hides both the tips and Sell views. With true it also shows the
	/// Store grid.
	/// </summary>
	private void SetPlane(bool value)
	{
		needNum = 1;
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopTips", false);
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Sell", false);
		if (value)
		{
			SetShopActive(value);
		}
	}

	private void SetShopNatice(bool value)
	{
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShoTxtNatice", false);
	}

	/// <summary>
	/// True shows the grid and hides both dialogs. False hides the grid and opens the seed dialog
	/// or the generic dialog, resetting that dialog's input to "1".
	/// </summary>
	private void SetShopActive(bool value, bool isSeedShop = false)
	{
		if (value)
		{
			UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Store", true);
			UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopTips", false);
			UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopSeed", false);
		}
		else
		{
			UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Store", false);
			if (isSeedShop)
			{
				UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopTips", false);
				UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopSeed", true);
				// The seed title is a fixed string, while the generic title comes from the
				// language table.
				UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_SeedsTitleName", "BUY");
				inputSeedNumber.text = "1";
			}
			else
			{
				UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopTips", true);
				UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ShopSeed", false);
				UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_TipsTitleName", LanguageManager.Instance.GetLanguageValue(PanelEnum.ShopBuy, "11"));
				inputNumber.text = "1";
			}
		}
	}

	/// <summary>
	/// Page-up is hidden on page 1 and page-down on the last page. For example, page 2 of 3 shows
	/// both buttons, and page 3 of 3 shows only page-up.
	/// </summary>
	private void SetShopPageUpAndDownSate(int currentPage, int totalPage)
	{
		if (currentPage == 1)
		{
			SetBtnUp(false);
		}
		else
		{
			SetBtnUp(true);
		}
		if (totalPage == 1)
		{
			SetBtnDown(false);
		}
		if (currentPage == totalPage)
		{
			SetBtnDown(false);
		}
		else
		{
			SetBtnDown(true);
		}
	}

	private void SetBtnDown(bool value)
	{
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Btn_PageDown", value);
	}

	private void SetBtnUp(bool value)
	{
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Btn_PageUp", value);
	}

	/// <summary>
	/// Same rule as the goods grid, applied to the bag page buttons.
	/// </summary>
	private void SetBagPageUpAndDownSate(int currentPage, int totalBagPage)
	{
		if (currentPage == 1)
		{
			SetBagBtnUp(false);
		}
		else
		{
			SetBagBtnUp(true);
		}
		if (totalBagPage == 1)
		{
			SetBagBtnDown(false);
		}
		if (currentPage == totalBagPage)
		{
			SetBagBtnDown(false);
		}
		else
		{
			SetBagBtnDown(true);
		}
	}

	private void SetBagBtnUp(bool value)
	{
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Btn_BagPageUp", value);
	}

	private void SetBagBtnDown(bool value)
	{
		UIManagerEx.SetActive(UIManager.Instance, myPanelName, "Btn_BagPageDown", value);
	}

	/// <summary>
	/// Keeps needNum within 1–999; callers read the field rather than the return value.
	/// </summary>
	private int CheckNumber()
	{
		if (needNum > 999)
		{
			needNum = 999;
		}
		else if (needNum <= 0)
		{
			needNum = 1;
		}
		return needNum;
	}
	#endregion
}
