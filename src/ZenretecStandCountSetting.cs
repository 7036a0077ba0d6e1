/*
 * A MonoBehaviour pop-up panel where the player picks a quantity and unit price for one stall
 * item, in one of four modes: buy, put on, take off or change price. Open stores the item, bag
 * entry, callback and extra parameter, and sets the starting count and price for the mode. The
 * buttons and input fields then adjust currCount and currPrice, and every change goes through
 * UpdateUI. Confirming builds a new BagItemData and passes it to the stored callback. Closing
 * resets the state and fades the panel out.
 */
using DG.Tweening;
using Quest;
using System;
using UnityEngine;
using UnityEngine.UI;
using MelvaVo;
using FenbeNex;
using FenreLin.Language;

/// <summary> 摊位架子数量设置 </summary>
public class ZenretecStandCountSetting : MonoBehaviour
{     
    // 管理器名字
    public enum PanelName
    {
        /// <summary>
        /// These values pick the title, default count and button states in Open, and the amount
        /// rule in OnOKClick; Open defaults to Buy.
        /// </summary>
        PutOn = 0,      // 摆上
        PutOff = 1,     // 取下     
        Buy = 2,        // 购买
        Update = 3      // 价格更改
    }
    /// <summary> 摆上 </summary>
    public const string SettingPanelName_PutOn = "Shelf information";
    /// <summary> 取下 </summary>
    public const string SettingPanelName_PutOff = "Shelf information";
    /// <summary> 购买 </summary>
    public const string SettingPanelName_Buy = "Goods information";
    /// <summary> 改价 </summary>
    public const string SettingPanelName_Update = "Change shelf information";
  
    // 摊位名称
    public Text tex_TitleName;
    // 商品名称
    public Text tex_GoodsName;
    // 商品原价
    public Text tex_GoodsPrice;
    // 商品图标
    public Image img_GoodsIcon;

    // 单价输入框
    public InputField infd_Price;
    // 数量输入框
    public InputField infd_Count;
    /// <summary> 总价格 </summary>
    public Text tex_TotalPrice;
    /// <summary> 总数量 </summary>
    public Text tex_TotalCount;
    // 减数量按钮
    public Button btn_MinusCount;
    // 加数量按钮
    public Button btn_PlusCount;
    // 减单价按钮
    public Button btn_MinusPrice;
    // 加单价按钮
    public Button btn_PlusPrice;
    /// <summary>确认按钮</summary>
    public Button btn_OK;
    /// <summary>取消按钮 移动到这里太突兀了 改为下架* </summary>
    public Button btn_CancleOrOff;
    /// <summary>关闭按钮</summary>
    public Button btn_Close;
    /// <summary> 商品原价 </summary>
    public int maxPrice = 99999;

    /// <summary> Canvas组件 </summary>
    public CanvasGroup canvasGroup;
    // 管理器名字
    private PanelName mPanelName = PanelName.Buy;

    /// <summary> 商品总数量 - 如果有在售，那么不一样是和商品的数量不一样的！ </summary>
    private int totalCount;
    /// <summary> 当前数量 </summary>
    private int currCount;
    /// <summary> 当前价格 </summary>
    private int currPrice;
    /// <summary> 当前店铺架子 </summary>
    private ItemData standItem;
    /// <summary> 当前从背包拿出来的数据 </summary>
    private BagItemData bagItemData;
    /// <summary> 回调 </summary>
    private Action<ItemData, BagItemData, object> OnSubmitEvent;
    /// <summary> 传过来的其他参数 - </summary>
    private object param;

    /// <summary>
    /// Drops every held reference when the component is destroyed, including the serialized UI
    /// links.
    /// </summary>
    void OnDestroy()
    {
        param = null;
        standItem.clear();
        bagItemData = null;
        canvasGroup = null;
        img_GoodsIcon = null;
        OnSubmitEvent = null;
        infd_Price = infd_Count = null;
        tex_GoodsName = tex_TotalPrice = tex_TotalCount = tex_TitleName = tex_GoodsPrice = null;
        btn_PlusPrice = btn_PlusCount = btn_OK = btn_MinusPrice = btn_MinusCount = btn_Close = btn_CancleOrOff = null;
    }
    /// <summary>
    /// Listeners are only wired for components assigned in the inspector, so any of them may be
    /// left empty.
    /// </summary>
    void Start()
    {
        // 加监听
        if (btn_MinusCount) btn_MinusCount.onClick.AddListener(OnMinusCountClick);
        if (btn_PlusCount) btn_PlusCount.onClick.AddListener(OnPlusCountClick);
        if (btn_MinusPrice) btn_MinusPrice.onClick.AddListener(OnMinusPriceClick);
        if (btn_PlusPrice) btn_PlusPrice.onClick.AddListener(OnPlusPriceClick);
        if (infd_Price) infd_Price.onValueChanged.AddListener(OnPriceChanged);
        if (infd_Count) infd_Count.onValueChanged.AddListener(OnCountChanged);
        if (btn_Close) btn_Close.onClick.AddListener(OnCloseClick);
        if (btn_OK) btn_OK.onClick.AddListener(OnOKClick);
        if (btn_CancleOrOff) btn_CancleOrOff.onClick.AddListener(OnCancleClick);
    }
    /// <summary>
    /// 单价发送改变
    /// </summary>
    public void OnPriceChanged(string value)
    {
        // In Buy mode typed prices are ignored, so the buyer cannot change currPrice and UpdateUI
        // is not called from here.
        if (mPanelName != PanelName.Buy)
        {
            // An unparsable string makes TryParse set currPrice to 0; for example "abc" gives 0
            // and "120000" is clamped to maxPrice 99999.
            int.TryParse(value, out currPrice);
            currPrice = Mathf.Clamp(currPrice, 0, maxPrice);
            UpdateUI();
        }
    }
    /// <summary>
    /// 数量发生改变
    /// </summary>
    public void OnCountChanged(string value)
    {       
        // Same parsing rule as price, bounded by the stock held in totalCount: with totalCount 5,
        // typing "9" gives 5.
        int.TryParse(value, out currCount);
        currCount = Mathf.Clamp(currCount, 0, totalCount);
        UpdateUI();
    }

    /// <summary>
    /// 点击成功
    /// </summary>
    public void OnOKClick()
    {
        // The callback is cleared by OnCloseClick, so a confirm after closing only runs the close
        // path again.
        if (OnSubmitEvent != null)
        {
            // The extra parameter passed to Open is cast to StoreGoodsItem; its BagItemData
            // supplies the slot, unique id and, for PutOn, the amount already placed.
            StoreGoodsItem storeGoodsItem = (StoreGoodsItem)param;            
            int amount = currCount;
            // For PutOff the submitted amount is what is left after removal: totalCount 10 with
            // currCount 3 submits 7. Open starts currCount at totalCount, so an unchanged confirm
            // submits 0.
            if (mPanelName == PanelName.PutOff)              
                amount = Mathf.Max(0, totalCount - currCount);
            // 这里判断有且仅当：摆上任务 && 点击摆上按钮 我们才去发送事件
            else if (mPanelName == PanelName.PutOn)
            {
                // PutOn adds the chosen count to the amount already on the stand, e.g. 2 new plus
                // 5 existing submits 7. It also sends that total with the item id as a
                // putItemInStallStand event.
                amount = currCount + storeGoodsItem.BagItemData.amount;
                QuestStallGoodsItemData goodsItemData = new QuestStallGoodsItemData();
                goodsItemData.itemId = storeGoodsItem.BagItemData.item_id;
                goodsItemData.amount = amount;
                EventDispatcher.Instance.DispatchEvent(QuestStallStandType.putItemInStallStand.ToString(), goodsItemData);
            }
            // The item id comes from the bag entry given to Open, while slot and unique id come
            // from the StoreGoodsItem parameter.
            BagItemData saveBagItemData = new BagItemData
            {
                slot_id = storeGoodsItem.BagItemData.slot_id,
                item_id = bagItemData.item_id,
                amount = amount,
                price = currPrice,
                unique_id = storeGoodsItem.BagItemData.unique_id
            };         
            OnSubmitEvent(standItem, saveBagItemData, param);
        }
        // The panel always closes after confirming, whether or not a callback was set.
        OnCloseClick();
    }

    public void OnCancleClick()
    {
        // Only Update and PutOff ask for confirmation; Buy and PutOn close straight away.
        if (mPanelName == PanelName.Update || mPanelName == PanelName.PutOff)
        {
            // The panel is hidden before the tips box appears, and currCount is only reset inside
            // the confirm callback.
            gameObject.SetActive(false); // 先关了...
            TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.None, "16"), LanguangeEx.Lang(this, PanelEnum.CommonTips, "27"), () => // 弹钱提示框
            {
                // PutOff confirm: currCount is 0, so OnOKClick submits totalCount - 0 = totalCount,
                // taking everything off. Update confirm: currCount 0 is submitted
                // as the amount.
                if (mPanelName == PanelName.PutOff)
                {
                    currCount = 0;
                }
                else
                {
                    currCount = 0;
                }
                OnOKClick();
            }, () =>
            {
                // Declining closes through OnCloseClick, which clears the callback and resets the
                // counts.
                OnCloseClick();
            }, LanguangeEx.Lang(this, PanelEnum.CommonTips, "4"), LanguangeEx.Lang(this, PanelEnum.CommonTips, "5"), false ,false,true,true, 0);
        }
        else
        {
            OnCloseClick();
        }
    }

    /// <summary>
    /// 数量加1
    /// </summary>
    public void OnPlusCountClick()
    {
        // The lower bound of 1 means a first click from 0 jumps straight to 1.
        currCount = Mathf.Clamp(currCount + 1, 1, totalCount);       
        UpdateUI();
    }
    /// <summary>
    /// 数量减1
    /// </summary>
    public void OnMinusCountClick()
    {
        currCount = Mathf.Clamp(currCount - 1, 0, totalCount);      
        UpdateUI();
    }
    /// <summary>
    /// 单价加1
    /// </summary>
    public void OnPlusPriceClick()
    {
        // Price steps stay within 1..maxPrice, although typing can still set it to 0.
        currPrice = Mathf.Clamp(currPrice + 1, 1, maxPrice);        
        UpdateUI();
    }
    /// <summary>
    /// 单价减1
    /// </summary>
    public void OnMinusPriceClick()
    {
        // At a price of 1 the result stays 1, and UpdateUI has already disabled this button at
        // that value.
        currPrice = Mathf.Clamp(currPrice - 1, 1, maxPrice);       
        UpdateUI();
    }

    /// <summary>
    /// 关闭UI事件
    /// </summary>
    public void OnCloseClick()
    {
        // All per-open state is reset here, so Open must be called again before the panel is
        // usable.
        standItem.clear();
        bagItemData = null;
        OnSubmitEvent = null;
        param = null;
        totalCount = 0;
        currCount = 0;
        currPrice = 0;
        
        if (canvasGroup)
        {
            // With a CanvasGroup, the object is deactivated only after the 0.5 second fade-out
            // finishes.
            canvasGroup.DOFade(0, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 打开 如果是结账界面这里需要注意一下一个问题 结账面板既有出售也有下架需要注意！
    /// </summary>
    public void Open(ItemData standItem, BagItemData bagItemData, object param, Action<ItemData, BagItemData, object> OnSubmit, PanelName panelName = PanelName.Buy)
    {
        // Opening with no stand item or no bag entry returns without changing the panel.
        if (standItem.IsNull || bagItemData == null)
        {
            return;
        }
        this.standItem = standItem;
        this.bagItemData = bagItemData;
        OnSubmitEvent = OnSubmit;
        this.param = param;
        mPanelName = panelName;
        // The bag entry's amount becomes the upper limit for every count change.
        totalCount = bagItemData.amount; 

        currCount = 0;
        // 玩家一直点了改价情况下 打开改价界面会优先级刷新界面！
        currPrice = bagItemData.price == 0 ? standItem.price_buy : bagItemData.price;

        switch (mPanelName)
        {
            case PanelName.Buy:
                if (tex_TitleName)
                    tex_TitleName.text = CommonTools.CheckStringIsNull(LanguageManager.Instance.GetLanguageValue(PanelEnum.ZenretecStandPanel, "10_SettingPanelName_Buy"));
                if (btn_CancleOrOff)
                    btn_CancleOrOff.interactable = true;
                // Buy and PutOn start at a count of 1; PutOff and Update start at the full amount.
                currCount = 1;
                break;
            case PanelName.PutOn:
                if (tex_TitleName)
                    tex_TitleName.text = CommonTools.CheckStringIsNull(LanguageManager.Instance.GetLanguageValue(PanelEnum.ZenretecStandPanel, "13_SettingPanelName_PutOn"));
                // 放上时候 按钮为取消...不然无法更新界面简直很蛋疼 前期做没有考虑到 ...
                if (btn_CancleOrOff)
                    btn_CancleOrOff.interactable = false;
                currCount = 1;
                break;
            case PanelName.PutOff:
                if (tex_TitleName)
                    tex_TitleName.text = CommonTools.CheckStringIsNull(LanguageManager.Instance.GetLanguageValue(PanelEnum.ZenretecStandPanel, "14_SettingPanelName_PutOff"));
                if (btn_CancleOrOff)
                    btn_CancleOrOff.interactable = true;
                currCount = totalCount;
                break;
            case PanelName.Update:
                if (tex_TitleName)
                    tex_TitleName.text = standItem.name;
                if (btn_CancleOrOff)
                    btn_CancleOrOff.interactable = true;
                currCount = totalCount;
                break;
        }

        if (canvasGroup)
        {
            // The fade-in starts before the object is activated, which runs the tween on the
            // inactive object.
            canvasGroup.DOFade(1, 0.5f);
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (tex_GoodsName)
        {
            tex_GoodsName.text = standItem.name;
        }
        if (tex_GoodsPrice)
        {
            tex_GoodsPrice.text = "" + currPrice;
        }
        if (mPanelName == PanelName.PutOn && tex_GoodsPrice) 
        {
            // PutOn shows "--" in place of the original price set just above.
            tex_GoodsPrice.text = "--";
        }
        if (img_GoodsIcon)
        {
            img_GoodsIcon.sprite = UIManager.Instance.GetIcon(standItem.GetIconPath());
        }
        if (tex_TotalCount) 
        {
            tex_TotalCount.text = "" + totalCount;
        }
        // This final refresh sets the inputs, totals and button states from the values chosen
        // above.
        UpdateUI();
    }
    /// <summary>
    /// 更新UI
    /// </summary>
    private void UpdateUI()
    {
        if (btn_PlusCount) 
        {
            // The plus and minus buttons are disabled at the same bounds the click handlers clamp
            // to.
            btn_PlusCount.interactable = currCount < totalCount;
        }
        if (btn_MinusCount) 
        {
            btn_MinusCount.interactable = currCount > 0;
        }
        if (btn_PlusPrice)
        {
            btn_PlusPrice.interactable = currPrice < maxPrice;
        }
        if (btn_MinusPrice) 
        {
            btn_MinusPrice.interactable = currPrice > 1; // 这里是一块代码 1不变 不然无法摆上取下 为0总是被拦截拒绝 由show方法禁用效果
        }

        if (infd_Count)
        {           
            // Writing the input texts makes them match the clamped values, so a typed out-of-range
            // number is replaced.
            infd_Count.text = "" + currCount;
        }
        if (infd_Price)
        {         
            infd_Price.text = "" + currPrice;
        }
        if (tex_TotalPrice)
        {           
            // The total is unit price times count, e.g. 25 × 4 shows 100.
            tex_TotalPrice.text = "" + currPrice * currCount; ;
        }
        // 这里增加一块UI逻辑  购买不能是0 mark 当数量为0的时候确定变为灰色
        if (mPanelName == PanelName.Buy && btn_OK)
        {
            // Only Buy mode greys out confirm at a count of 0; the other modes can submit a count
            // of 0.
            btn_OK.interactable = currCount > 0; // 不能为零
        }
    }
}
