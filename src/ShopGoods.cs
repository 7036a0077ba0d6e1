/*
 * Draws one goods cell in the shop grid and reports clicks with its item id. Awake makes sure a
 * Button exists and forwards clicks to whatever callback Init stored last. Init fills name, icon
 * and, on the sell tab, price.
 */
using CustomUI;
using System;
using UnityEngine;
using UnityEngine.UI;
using MelvaVo;
using ZenretecStaticData;
using FenreLin;
using FenreLin.UI;

/// <summary>
/// 店铺商品界面
/// </summary>
public class ShopGoods : MonoBehaviour
{
	[HideInInspector]
	public string id = "";
	public Text goodsName;
	public Text goodsPrice;
	public Image goodsIcon;
	public GameObject costIcon;
	private Action<string, int> clickCallback;

	private void OnDestroy()
	{
		this.costIcon = null;
		this.goodsIcon = null;
		this.clickCallback = null;
		this.goodsName = null;
		this.goodsPrice = null;
	}

	private void Awake()
	{
		Button _btn = GetComponent<Button>();
		if (_btn == null)
		{
			_btn = gameObject.AddComponent<Button>();
		}
		_btn.onClick.AddListener(() =>
		{
			if (clickCallback != null)
			{
				clickCallback(id, 0);
			}
		});
	}

	/// <summary>
	/// On the sell tab, an unknown id leaves the callback and display as any earlier Init set them.
	/// On the juice tab the callback is always set and the price cost icon is hidden.
	/// </summary>
	public void Init(string itemId, Action<string, int> clickCallback, bool onSellPanel)
	{
		id = itemId;
		ItemData _data = ItemManager.main.GetItemDataById(itemId);
		if (onSellPanel)
		{
			if (!_data.IsNull)
			{
				this.clickCallback = clickCallback;
				costIcon.SetActive(true);
				goodsName.text = _data.name;
				goodsPrice.text = CommonTools.FormatNumToMoney(_data.price_buy);
				goodsIcon.sprite = UIManager.Instance.GetIcon(_data.GetIconPath());
			}
		}
		else
		{
			this.clickCallback = clickCallback;
			costIcon.SetActive(false);
			goodsName.text = _data.name;
			goodsIcon.sprite = UIManager.Instance.GetIcon(_data.GetIconPath());
		}
	}
}
