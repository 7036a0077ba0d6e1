/*
 * Draws one member row: Init fills the name, colors the name for the local player, sets the
 * vehicle color and turns on exactly one of the host, ready and unready toggles. OnChangeState and
 * ChangeVehicle redraw single parts later, and Clear hides the row so TeamMember can pool and
 * reuse it through another Init.
 */
using FenreLin;
using MelvaVo;
using UnityEngine;
using UnityEngine.UI;

namespace KartingRacing
{
    /// <summary>
    /// 隊員物件
    /// </summary>
    public class TeamMemberItem : MonoBehaviour
    {
        #region 編輯器參數
        /// <summary>
        /// 顯示名稱
        /// </summary>
        [SerializeField]
        public Text txtName;
        /// <summary>
        /// 房主
        /// </summary>
        public Toggle toggleHost;
        /// <summary>
        /// 莊位設為準備好
        /// </summary>
        public Toggle toggleReady;
        /// <summary>
        /// 房位設為未準備好
        /// </summary>
        public Toggle toggleUnReady;
        /// <summary>
        /// 車輛顏色
        /// </summary>
        [SerializeField]
        public Image imgColor;
        #endregion

        #region 公有参数
        /// <summary>
        /// Same TeamMenberData object that TeamMember keeps for this user, so changes made there
        /// are visible here.
        /// </summary>
        public TeamMenberData userData;
        #endregion

        #region 私有参数
        /// <summary>
        /// 是房主嗎? 是 true 
        /// </summary>
        private bool isHost = false;
        #endregion

        #region 生命週期 OnDestroy()
        void OnDestroy()
        {
            txtName = null;
            imgColor = null;
            userData = null;
            toggleUnReady = toggleReady = toggleHost = null;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 更改狀態
        /// </summary>
        /// <param name="userData">狀態資料</param>
        public void OnChangeState(TeamMenberData userData)
        {
            this.userData = userData;
            // A host row keeps its host toggle; state changes only show after Init is called again
            // with isHost false.
            if (!isHost)
            {
                SetState();
            }
        }

        /// <summary>
        /// 初始化隊員
        /// </summary>
        /// <param name="userData">隊員資料</param>
        /// <param name="isHost">是房主嗎? 是true ,不是false</param>
        public void Init(TeamMenberData userData, bool isHost = false)
        {
            this.userData = userData;
            this.isHost = isHost;

            ChangeVehicle();

            gameObject.SetActive(true);

            // Names of up to 12 characters are shown whole; longer ones are cut to 9 characters
            // plus "...", so a 15-character name appears as 12 characters. A null user_name throws
            // here.
            if (userData.user_name.Length <= 12)
                txtName.text = userData.user_name;
            else
                txtName.text = userData.user_name.Substring(0, 9) + "...";

            // The local player's own row is drawn in green.
            if (userData.user_id == UserManager.current.ID)
                txtName.color = Color.green;
            else
                txtName.color = Color.white;

            //房主與一般隊員的顯示不同
            if (!isHost)
            {
                SetState();
            }
            else
            {
                toggleHost.isOn = true;
                toggleReady.isOn = false;
                toggleUnReady.isOn = false;
            }

            WDebug.Log("[TeamMemberItem.Init] Init complete,id:" + userData.user_id + ",name:" + userData.user_name);
        }

        /// <summary>
        /// 改變車輛
        /// </summary>
        public void ChangeVehicle()
        {
            // The vehicle id is looked up as a string key. The color changes only when item data
            // is found, and its color name must be a key of RGBColorDic or the lookup throws.
            ItemData data = ItemManager.main.GetItemDataById(userData.vehicle_id.ToString());

            if (!data.IsNull)
                imgColor.color = RGBColor.RGBColorDic[data.color.ToString()];

        }

        /// <summary>
        /// 狀態改變時調用 : 依隊員狀態設定準備好或未準備好
        /// </summary>
        void SetState()
        {
            // A false GetState shows only the unready toggle; true shows only ready, and host is
            // cleared in both cases.
            if (!userData.GetState())
            {
                toggleUnReady.isOn = true;
                toggleHost.isOn = false;
                toggleReady.isOn = false;
            }
            else
            {
                toggleReady.isOn = true;
                toggleUnReady.isOn = false;
                toggleHost.isOn = false;
            }
        }

        /// <summary>
        /// 清除隊員
        /// </summary>
        public void Clear()
        {
            // The row is hidden rather than destroyed; the next Init turns it back on.
            userData = null;
            isHost = false;
            gameObject.SetActive(false);
            txtName.text = "";
            WDebug.Log("[TeamMemberItem.Clear]");
        }  
        #endregion
    }
}
