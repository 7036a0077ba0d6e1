/*
 * Displays quest rewards. QuestRewardItem fills one icon and amount from a QuestReward, and
 * RewardItem is a plain holder that ties a quest id to the icon and number components to update.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 任务奖励
/// </summary>

public class QuestRewardItem : MonoBehaviour
{
    public Image icon;
    public Text number;
    public QuestReward rewardsValue;

    private void OnDestroy()
    {
        icon = null;
        number = null;
        rewardsValue = null;
    }

    public void InitRewardItem(QuestReward value)
    {
        rewardsValue = value;
        // The reward id and type are first mapped to a goods id, and the icon is looked up by that
        // goods id.
        icon.sprite = Shop3DManager.Instance.GetIconByItemID(ItemManager.GetGoodsId(value.reward_id, value.reward_type));
        number.text = value.reward_amount.ToString();
    }
}

/// <summary>
/// 领取任务是保存需要更新的icon和number组件
/// </summary>
public class RewardItem
{
    public int quest_id;
    public Image icon;
    public Text number;

    /// <summary>
    /// The finalizer only drops the two component references.
    /// </summary>
    ~RewardItem()
    {
        icon = null;
        number = null;
    }
}
