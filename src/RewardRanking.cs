/*
 * Shows the reward screen for a trivia round and tears it down again. Start sets the avatar
 * loading flag, registers the trivia game and wires three close buttons. Each button unregisters
 * the game, moves the avatar holder back under this object and destroys it. Initilize reads one
 * RankingListData: when ranking_type is 0 it shows the local player's avatar and own result, and
 * for any other type it fills a ranked list instead. OnDestroy clears the loading flag and
 * unregisters the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenreLin.UI;
using SocktProtocol.TrivialProtocol;
using CharacterSpace;
using UnityEngine.UI;
using MelvaVo;

public class RewardRanking : MonoBehaviour
{

    public Zenretec2DAvatar zenretec;
    public RawImage zenretecTexture;

    public TriviaMyReward myReward;
    public GameObject chest;
    public GameObject listObj;

    public GameObject listMember;

    public Transform rankingListParent;

    public Image chestItem;

    public Image chestItem2;

    public Text chestItemCount;

    public Text myChestRewardText;

    public Image winOrLoss;

    /// <summary>
    /// Guards InitilizeData, which both Start and Initilize call, so the CloseMeleeYourself click
    /// handler is registered only once.
    /// </summary>
    private bool isInitilize = false;

    // Use this for initialization
    void Start()
    {
        // OnDestroy sets this flag back to false, so it stays true for as long as this screen
        // exists.
        ZenretecCreate.main.IsLoading = true;
        GameBase.instance.RegistGame(GameBase.GameType.triva);
        InitilizeData();
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaReward", "RewardCancel", this, UIEventType.mouseClick, delegate (GameObject obj)
        {
            GameBase.instance.RemoveGameRegist();
            // Initilize moves the avatar holder to the scene root, so it is moved back under this
            // object first, which lets the Destroy below remove it as well.
            zenretec.transform.parent.SetParent(transform);
            Destroy(this.gameObject);
        });

        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaReward", "RewardOneToOneCloseBtn", this, UIEventType.mouseClick, delegate (GameObject obj) {
            GameBase.instance.RemoveGameRegist();
            zenretec.transform.parent.SetParent(transform);
            Destroy(this.gameObject);
        });

        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaReward", "TeamRewardCancel", this, UIEventType.mouseClick, delegate (GameObject obj) {
            GameBase.instance.RemoveGameRegist();
            zenretec.transform.parent.SetParent(transform);
            Destroy(this.gameObject);
        });
    }

    /// <summary>
    /// The handler swaps panels: it hides RewardcYourself and shows MeleeRanking.
    /// </summary>
    private void InitilizeData()
    {
        if (isInitilize)
            return;
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaReward", "CloseMeleeYourself", this, UIEventType.mouseClick, delegate (GameObject go)
        {
            UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaReward", "RewardcYourself", false);
            UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaReward", "MeleeRanking", true);
        });
        isInitilize = true;

    }

    public void Initilize(RankingListData data)
    {

        InitilizeData();
        List<RankingUserData> rankData = data.ranking_data;
        if (data.ranking_type == 0)
        {
            listObj.SetActive(false);
            zenretec.transform.parent.gameObject.SetActive(true);
            // SetParent keeps the world transform and so can change the local scale; both scales
            // are reset to one after the move.
            zenretec.transform.parent.SetParent(transform.root);
            zenretec.transform.localScale = Vector3.one;
            zenretec.transform.parent.localScale = Vector3.one;
            zenretecTexture.gameObject.SetActive(true);
            RoleAttribute myAttribute = SingletonBehaviour<CharacterControl>.main.me.Attribute;
            zenretec.SetZenretecAvatar(myAttribute, true, (isOk) =>
            {
                if (isOk)
                {
                    zenretec.SetGameObjectLayer("DrawModel");
                }
            }, true);
            // Only the entry whose user_id matches the current user is used; if none matches,
            // myReward is not filled and the win/loss sprite is left as it was.
            for (int i = 0; i < rankData.Count; i++)
            {
                if (rankData[i].user_id == UserManager.current.ID)
                {
                    myReward.ShowMyReward(rankData[i].score, rankData[i].rest_time, rankData[i].rank_coins, rankData[i].total_coins, 0);
                    // The chest plays only when both item_id and item_amount are positive;
                    // otherwise the reward panel that holds myChestRewardText is hidden.
                    if (rankData[i].item_id > 0 && rankData[i].item_amount > 0)
                    {
                        StartCoroutine(ShowChestReward(rankData[i].item_id, rankData[i].item_amount));
                    }
                    else
                    {
                        myChestRewardText.transform.parent.gameObject.SetActive(false);
                    }
                    if (data.win == 1)
                    {
                        winOrLoss.sprite = UIManager.Instance.GetIcon("Trivial/title_win");
                    }
                    else
                    {
                        winOrLoss.sprite = UIManager.Instance.GetIcon("Trivial/title_lose");
                    }
                }

            }
        }
        else
        {
            listObj.SetActive(true);
            zenretec.transform.parent.gameObject.SetActive(false);
            zenretecTexture.gameObject.SetActive(false);
            // The win or lose title shows only for ranking_type 3 with win 1 or 0; any other type
            // or win value hides the image.
            if (data.win == 1 && data.ranking_type == 3)
            {
                winOrLoss.sprite = UIManager.Instance.GetIcon("Trivial/title_win");
            }
            else if (data.win == 0 && data.ranking_type == 3)
            {
                winOrLoss.sprite = UIManager.Instance.GetIcon("Trivial/title_lose");
            }
            else
            {
                winOrLoss.gameObject.SetActive(false);
            }
            // Existing rows under the list parent are reused. Rows beyond the data count are
            // destroyed only when there is data; for example, with 5 rows and 3 entries, rows 3
            // and 4 go, but with 0 entries every old row stays.
            var rDatas = rankingListParent.GetComponentsInChildren<RankingListInfo>();
            if (rankData.Count > 0)
            {
                if (rankData.Count < rDatas.Length)
                {
                    for (int i = rankData.Count; i < rDatas.Length; i++)
                    {
                        Destroy(rDatas[i].gameObject);
                    }
                }
            }


            for (int i = 0; i < rankData.Count; i++)
            {

                if (rankData[i].user_id == UserManager.current.ID)
                {


                    // Same personal result as in the type 0 path, plus the current user's avatar
                    // icon in the list view.
                    myReward.ShowMyReward(rankData[i].score, rankData[i].rest_time, rankData[i].rank_coins, rankData[i].total_coins, 0);
                    SetIcon("TriviaReward", "ShowYourRewardAvatar", UserManager.current.ID);

                    if (rankData[i].item_id > 0 && rankData[i].item_amount > 0)
                    {
                        StartCoroutine(ShowChestReward(rankData[i].item_id, rankData[i].item_amount));
                    }
                    else
                    {
                        myChestRewardText.transform.parent.gameObject.SetActive(false);
                    }
                }
                // The first entry is always written into rDatas[0], so at least one row must
                // already exist under rankingListParent; ranks start at 1.
                if (i == 0)
                {
                    rDatas[0].Initilize(rankData[0], 1);
                    continue;
                }

                RankingListInfo rankListInfo = null;
                // Once the existing rows run out, listMember is cloned and named by its rank, so
                // the seventh entry becomes "7". Rows destroyed above all have an index of at
                // least rankData.Count, so none of them is reused here.
                if (i >= rDatas.Length)
                {
                    GameObject member = Instantiate(listMember);


                    member.transform.SetParent(rankingListParent);
                    member.GetComponent<RectTransform>().localScale = Vector3.one;
                    member.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    member.name = (i + 1).ToString();
                    rankListInfo = member.GetComponentInChildren<RankingListInfo>();
                }
                else
                {
                    rankListInfo = rDatas[i];
                }
                if (rankListInfo != null)
                {
                    rankListInfo.Initilize(rankData[i], i + 1);
                }
            }
        }
    }

    /// <summary>
    /// Loads the avatar for userId asynchronously; the image changes only if the callback returns a
    /// non-null icon.
    /// </summary>
    private void SetIcon(string planeName, string path, int userId)
    {

        PictureDrawManager.Instance.GetAvataIcon(userId, (icon) =>
        {
            if (icon != null)
            {
                UIManagerLuaEx.SetImage(UIManager.Instance, planeName, path, icon);
            }
        });
    }

    /// <summary>
    /// An id of 0 is treated as 1. A known local village sets the name at once. Otherwise "CITY" is
    /// shown until the remote city info returns non-empty JSON that deserializes to a village.
    /// </summary>
    private void SetCityName(int id, string planeName, string showNameText)
    {
        if (id == 0)
            id = 1;
        if (TerrainVillage.GetVillage(id) != null)
        {
            UIManagerLuaEx.Txt(UIManager.Instance, planeName, showNameText, TerrainVillage.GetVillage(id).name);
            return;
        }
        UIManagerLuaEx.Txt(UIManager.Instance, planeName, showNameText, "CITY");
        PhpManager.main.GetCityInfo(id, delegate (string txt) {

            if (txt != null && txt != "")
            {
                CustomData.Map.Village chagVillage = Json.DeserializeJson<CustomData.Map.Village>(txt, false, false);
                if (chagVillage != null)
                {
                    UIManagerLuaEx.Txt(UIManager.Instance, planeName, showNameText, chagVillage.name);
                }
            }
        });
    }


    /// <summary>
    /// Fills the chest icons when the item is known, then plays the chest animation for about five
    /// seconds before revealing the counted reward.
    /// </summary>
    IEnumerator ShowChestReward(int itemId, int itemCount)
    {
        var itemData = ItemManager.main.GetItemDataById(itemId.ToString());
        if (!itemData.IsNull)
        {
            chestItem.sprite = UIManager.Instance.GetIcon(itemData.GetIconPath());
            chestItemCount.text = "x" + itemCount;
            chestItem2.sprite = UIManager.Instance.GetIcon(itemData.GetIconPath());
        }

        Animator chestAnimator = chest.GetComponent<Animator>();
        // Start is set to false and, after half a second, to true, so the Animator sees a change
        // even if Start was left true before.
        chestAnimator.SetBool("Start", false);
        yield return new WaitForSeconds(0.5f);
        chestAnimator.SetBool("Start", true);
        yield return new WaitForSeconds(4.5f);
        // The reward panel takes the item icon again, counts from 0 up to itemCount with an "x"
        // prefix, and then replaces the chest.
        Image img = myChestRewardText.transform.parent.GetComponent<Image>();
        var itemData2 = ItemManager.main.GetItemDataById(itemId.ToString());
        if (!itemData2.IsNull)
        {
            img.sprite = UIManager.Instance.GetIcon(itemData2.GetIconPath());
        }
        myChestRewardText.transform.parent.GetComponent<ScrollNumber>().StartScroll(myChestRewardText, 0, itemCount, 1, 0, "x");
        myChestRewardText.transform.parent.gameObject.SetActive(true);
        chest.SetActive(false);


    }

    /// <summary>
    /// Works like the close buttons but also dispatches QUEST_MAIN_CAN_FINISH; OnDestroy
    /// unregisters the game.
    /// </summary>
    public void Close()
    {
        zenretec.transform.parent.SetParent(transform);
        Destroy(this.gameObject);
        EventDispatcher.Instance.DispatchEvent(CommonEventType.QUEST_MAIN_CAN_FINISH, null);
    }

    /// <summary>
    /// Runs on every destroy path, so the loading flag and game registration are reset here, and
    /// then the references are cleared.
    /// </summary>
    private void OnDestroy()
    {
        ZenretecCreate.main.IsLoading = false;
        GameBase.instance.RemoveGameRegist();
        zenretec = null;
        myReward = null;
        zenretecTexture = null;
        rankingListParent = null;
        listMember = listObj = chest = null;
        myChestRewardText = chestItemCount = null;
        winOrLoss = chestItem = chestItem2 = null;
    }
}
