/*
 * Server-backed operations for the garage screen: part upgrades sent over the socket, durability
 * and star-level data fetched through the PHP HTTP layer, and star rendering from part levels.
 * Every call is asynchronous, and results reach the caller only through the supplied callbacks.
 * SendGarageRequest copies each vehicle's current part levels onto its part entries, and
 * RefreshStar later reads those levels to compute and draw the star rating. Server error codes are
 * turned into localized tip text before the error callback runs.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using MelvaVo;
using FenreLin.UI;

namespace Garage
{
    public static class GarageModel
    {
        #region 升级配件

        /// <summary>
        /// Sends an upgrade request for one part of one vehicle. The socket reply is decoded as
        /// RequestUpgradePart, and its code picks the path: 200 goes to callback, while 401, 402,
        /// 403 and 405 each get a localized message that goes to error. Any other code goes to
        /// error as "Other error id " plus the code. A reply that does not decode skips all of
        /// this.
        /// </summary>
        public static void UpgradeParts(string item_id, string unique_id, string partName, int partItemId,
            System.Action<RequestUpgradePart> callback, System.Action<string> error)
        {
            UpgradeParts upgradeMt = new UpgradeParts(item_id, unique_id, partName, partItemId);

            // The handler always returns true, including when the reply does not decode.
            SocketManager.Instance.SendNetworkMessage(upgradeMt,WcRacingUpgrade.upgrade, (obj) =>
            {
                var Data = obj.ReadObject<RequestUpgradePart>();
                if (Data != null)
                {
                    string errorTxt = "";
                    if (Data.code == 200)
                    {
                        callback(Data);
                    }
                    else if (Data.code == 401)
                    {
                        WDebug.Log("There is no spare parts needed for the upgrade of the vehicle..");
                        errorTxt = LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "GARAGE_ERROE401");
                        error(errorTxt);
                    }
                    else if (Data.code == 402)
                    {
                        WDebug.Log("There is no such vehicle..");
                        errorTxt = LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "GARAGE_ERROE402");
                        error(errorTxt);
                    }
                    else if (Data.code == 403)
                    {
                        WDebug.Log("The upgraded parts of the vehicle have reached the maximum..");
                        errorTxt = LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "GARAGE_ERROE403");
                        error(errorTxt);
                    }
                    else if (Data.code == 405)
                    {
                        WDebug.Log("Fittings mismatch.");
                        errorTxt = LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "GARAGE_ERROE405");
                        error(errorTxt);
                    }
                    else
                    {
                        errorTxt = "Other error id " + Data.code;
                        error(errorTxt);
                        WDebug.Log(errorTxt);
                    }
                    PopupEx.ShowTips(errorTxt, StringType.warning);
                }

                return true;
            });
        }

        #endregion
        
        #region 耐久度
        /// <summary>
        /// Asks the PHP layer for the vehicle's data by unique id and hands the parsed integer to
        /// ac, together with the durability the caller passed in.
        /// </summary>
        public static void SendCarDurable(string unique_id,int durability,System.Action<int, int> ac)
        {
            PhpManager.main.GetCarNetData(unique_id,txt =>
            {
                int model = 0;
                // A reply that is not a valid integer leaves model at 0, so ac still runs and
                // receives 0.
                int.TryParse(txt, out model);
                ac(model, durability);
            });
        }

        #endregion

        #region 星级

        /// <summary>
        /// Fetches star-level data for the given ids. A reply of exactly "404" only shows a tip. A
        /// null or empty reply does nothing, and resultList is never called in either case.
        /// </summary>
        public static void SendGarageRequest(List<IDData> idList, System.Action<List<ReceiveGarageHttpData>> resultList)
        {
            SendGarageLvHttpData d = new SendGarageLvHttpData(idList);

            PhpManager.main.GetGarageLvData(d, txt =>
            {
                if (txt == "404")
                {
                    PopupEx.ShowTips(txt, StringType.warning);
                }
                else
                {
                    if (txt != null && txt != "")
                    {
                        List<ReceiveGarageHttpData> d1 = Json.DeserializeJson<List<ReceiveGarageHttpData>>(txt);
                        //赋值
                        for (int i = 0; i < d1.Count; i++)
                        {
                            for (int j = 0; j < d1[i].parts.Count; j++)
                            {
                                if (d1[i].parts[j].name == GarageEnum.brake)
                                {
                                    d1[i].parts[j].CurrntLv = d1[i].current.brake;
                                }
                                else if (d1[i].parts[j].name == GarageEnum.engine)
                                {
                                    d1[i].parts[j].CurrntLv = d1[i].current.engine;
                                }
                                else if (d1[i].parts[j].name == GarageEnum.gearbox)
                                {
                                    d1[i].parts[j].CurrntLv = d1[i].current.gearbox;
                                }
                                else if (d1[i].parts[j].name == GarageEnum.nitro)
                                {
                                    d1[i].parts[j].CurrntLv = d1[i].current.nitro;
                                }
                                else if (d1[i].parts[j].name == GarageEnum.suspend)
                                {
                                    d1[i].parts[j].CurrntLv = d1[i].current.suspend;
                                }
                                else if (d1[i].parts[j].name == GarageEnum.turbo)
                                {
                                    d1[i].parts[j].CurrntLv = d1[i].current.turbo;
                                }
                            }
                        }


                        resultList(d1);

                    }
                }
            });
        }
        
        public static float RefreshStar(ReceiveGarageHttpData HttpData, string item_id,Transform star)
        {
            ItemData k = ItemManager.main.GetItemDataById(item_id);
            return RefreshStar(HttpData, k, star);
        }

        /// <summary>
        /// Returns the star rating and draws it on star's children. The rating is 5 × (sum of the
        /// factors for each part's level) / (lv_03 factor × part count). The colour entry's factor
        /// is in both the numerator and the denominator, so it cancels out. The colour entry only
        /// decides whether anything is computed and drawn. Without it the method returns 0 and
        /// leaves the stars untouched.
        /// </summary>
        public static float RefreshStar(ReceiveGarageHttpData HttpData, ItemData data, Transform star)
        {
            List<GaragedetailData> Partdata = HttpData.parts;
            float factor = 0;

            // These four levels are indexed by CurrntLv, so each part's level must be between 0
            // and 3.
            CarPartModify lv_0 = ItemManager.main.carPartmodify["lv_0"];
            CarPartModify lv_01 = ItemManager.main.carPartmodify["lv_01"];
            CarPartModify lv_02 = ItemManager.main.carPartmodify["lv_02"];
            CarPartModify lv_03 = ItemManager.main.carPartmodify["lv_03"];
            List<CarPartModify> LvPartModify = new List<CarPartModify>();
            LvPartModify.Add(lv_0);
            LvPartModify.Add(lv_01);
            LvPartModify.Add(lv_02);
            LvPartModify.Add(lv_03);

            //计算当前数值
            float partTotal = 0;
            for (int i = 0; i < Partdata.Count; i++)
            {
                CarPartModify model = LvPartModify[Partdata[i].CurrntLv];
                partTotal = partTotal + model.factor;
            }

            if (ItemManager.main.carPartmodify.ContainsKey(((int) data.color).ToString()))
            {
                CarPartModify result = ItemManager.main.carPartmodify[((int) data.color).ToString()];
               
                // Example: four parts all at lv_03 give partTotal = 4 × F3, base = F3 × 4 × r / 5,
                // and factor = 5. That is five full stars.
                float baseTotalValue = lv_03.factor * Partdata.Count * result.factor / 5f;
                factor = result.factor * partTotal / baseTotalValue;
                // Example: factor 2.5 gives index 2 and fillAmount 0.5. Children 0 and 1 are full,
                // child 2 is half filled, and the rest are set to 0 and hidden.
                int index = (int) factor;
                float fillAmount = factor % 1f;

                for (int i = 0; i < star.childCount; i++)
                {
                    if (i < index)
                    {
                        star.GetChild(i).GetComponent<Image>().fillAmount = 1;
                        star.GetChild(i).gameObject.SetActive(true);
                    }
                    else if (i == index)
                    {
                        star.GetChild(i).GetComponent<Image>().fillAmount = fillAmount;
                        star.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        star.GetChild(i).GetComponent<Image>().fillAmount = 0;
                        star.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }

            return factor;
        }

        /// <summary>
        /// Requests attribute data for the given part parameters. resultList is called only when
        /// the reply is non-empty.
        /// </summary>
        public static void SendParameter(List<string> Params, System.Action<List<PartAttriData>> resultList)
        {
            PartParameter p = new PartParameter(Params);

            PhpManager.main.GetParams(p, txt =>
            {
                if (txt != null && txt != "")
                {
                    List<PartAttriData> d1 = Json.DeserializeJson<List<PartAttriData>>(txt);
                    resultList(d1);
                }
            });
        }
        #endregion
        public static void SendGarageLv()
        {
        }
    }
}
