/*
 * Handles the race reward socket message. Awake registers ReceiveRacingRewardData for
 * WcRacing.reward, which reads the reward data and acts on its error code: 200 opens the finish
 * tip panel, 404 switches to the Zenretec3D module, and any other code is logged.
 * ReceiveRacingRankingData builds a big or small ranking panel from the ranking list. Every panel
 * is loaded from resources, instantiated, parented under the RacingUI object when one is found,
 * then reset to zero local position and unit scale.
 */
using SocktProtocol;
using UnityEngine;

public class SocketHanderWc_RacingRankingResult : SocketMessageHandler
{
    void Awake()
    {
        // Registered in Awake, so rewards are handled as soon as this object wakes.
        SocketManager.Instance.RegisterMsgCallBack(WcRacing.reward, ReceiveRacingRewardData);
    }

  

    /// <summary>
    /// Returns true in every case, including null data and unknown codes.
    /// </summary>
    public static bool ReceiveRacingRewardData(MsgObject netDataModel)
    {
        ReceiveRacingRewardsData data = netDataModel.ReadObject<ReceiveRacingRewardsData>();

        if (data == null)
        {
            return true;
        }
        switch (data.error)
        {
            case 200:
                OpenRacingRewardPanle(data);
                break;
            case 404:
                ZenretecCreate.main.GotoTargetModule(ZenretecCreate.Module.Zenretec3D);
                break;
            default:
                WDebug.Log("[SocketHanderWc_RacingRankingResult.ReceiveRacingRewardData] unknown error code :" + data.error);
                break;
        }

        return true;
    }

    /// <summary>
    /// Does nothing when rewardData is null or the prefab fails to load.
    /// </summary>
    public static void OpenRacingRewardPanle(ReceiveRacingRewardsData rewardData)
    {
        if (rewardData != null)
        {
            GameObject gameObj = ResourceManager.Load<GameObject>("Panel/RacingFinishTip");
            if (gameObj != null)
            {
                gameObj = Instantiate(gameObj);

                GameObject racingUI = GameObject.Find("RacingUI");
                if (racingUI != null)
                {
                    gameObj.transform.SetParent(racingUI.transform);
                }

                // SetParent keeps the world position, so the local position and scale are reset
                // afterwards to place the panel in RacingUI.
                gameObj.transform.localPosition = Vector3.zero;
                gameObj.transform.localScale = Vector3.one;
                RacingFinishTip racingFinishPanle = gameObj.GetComponent<RacingFinishTip>();
                if (racingFinishPanle != null)
                {
                    racingFinishPanle.IntiReward( rewardData);
                }
            }
        }
    }
    /// <summary>
    /// More than 6 entries load the big panel and 1 to 6 the small one; a null or empty list shows
    /// nothing.
    /// </summary>
    private bool ReceiveRacingRankingData(MsgObject netDataModel)
    {
        // Logs the raw message data before it is parsed.
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~ ranking data :" + netDataModel.Data);
        ReceiveRacingRankingData rankingData = netDataModel.ReadObject<ReceiveRacingRankingData>();

        if (rankingData != null && rankingData.list.Count > 0)
        {
            if (rankingData.list.Count > 6)
            {
                GameObject gameObj = ResourceManager.Load<GameObject>("Panel/RacingRankingBigPlane");
                if (gameObj != null)
                {
                    gameObj = Instantiate(gameObj);

                    GameObject racingUI = GameObject.Find("RacingUI");
                    if (racingUI != null)
                    {
                        gameObj.transform.SetParent(racingUI.transform);
                    }

                    gameObj.transform.localPosition = Vector3.zero;
                    gameObj.transform.localScale = Vector3.one;
                    RacingRankingBigPlane racingRankingBigPanle = gameObj.GetComponent<RacingRankingBigPlane>();
                    if (racingRankingBigPanle != null)
                    {
                        racingRankingBigPanle.InitBigPlanData(rankingData);
                    }
                }
            }
            else
            {
                GameObject gameObj = ResourceManager.Load<GameObject>("Panel/RacingRankingSmallPlane");
                if (gameObj != null)
                {
                    gameObj = Instantiate(gameObj);

                    GameObject racingUI = GameObject.Find("RacingUI");
                    if (racingUI != null)
                    {
                        gameObj.transform.SetParent(racingUI.transform);
                    }

                    gameObj.transform.localPosition = Vector3.zero;
                    gameObj.transform.localScale = Vector3.one;
                    RacingRankingSmallPlane racingRankingSmallPanle = gameObj.GetComponent<RacingRankingSmallPlane>();
                    if (racingRankingSmallPanle != null)
                    {
                        racingRankingSmallPanle.InitSmallPlanData(rankingData);
                    }
                }
            }
        }
        return true;
    }
}
