/*
 * Opens a help list window: Start sets a loading flag, shows a loading indicator and requests help
 * entries for the current user. The reply text is parsed as JSON into entries, and each non-null
 * entry becomes a row under contentPos. Clicking a row loads a video panel and passes it the
 * entry's subtitle URL along with the entry. Closing clears the loading flag and destroys the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using FenreLin.UI;

namespace RalteDex
{
    public class RalteDexPlane: Window
    {
        List<RaltedexData> helpList;

        public VideoPlayer movie2;

        public GameObject loadingObj;
        public Transform contentPos;
        public GameObject itemPrefab;

        protected override void Start()
        {
            base.Start();
            ZenretecCreate.main.IsLoading = true;
            UIManagerLuaEx.AddMEvt(UIManager.Instance, "RalteDexPlane", "closeBtn", this, UIEventType.mouseClick, OnClose);
            loadingObj.SetActive(true);
            GetHelpDataFromServer();
        }

        private void GetHelpDataFromServer()
        {
            PhpManager.main.GetHelpContentData(UserManager.current.ID, OnReceiveHelpData);
        }

        private void OnClose(GameObject go)
        {
            this.Close(new object[0]);
        }

        protected override void OnCloseComplete()
        {
            ZenretecCreate.main.IsLoading = false;
            base.OnCloseComplete();
            if(helpList != null)
            helpList.Clear();
            UIManager.Instance.DestroyPlane(PanelEnum.RalteDexPlane, false);
        }

        void OnReceiveHelpData(string txt)
        {
            // An empty reply or a null parse result leaves the loading indicator visible; any
            // parsed list hides it, even one with zero entries.
            if (!string.IsNullOrEmpty(txt))
            {
                List<RaltedexData> list = Json.DeserializeJson<List<RaltedexData>>(txt, false, false);
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] != null)
                            InitContent(list[i]);
                    }
                    loadingObj.SetActive(false);
                }
            }
        }

        void InitContent(RaltedexData data)
        {
            if (data != null)
            {
                GameObject newItem = GameObject.Instantiate(itemPrefab);
                if (newItem != null)
                {
                    // SetParent keeps the world position by default, so local position and scale
                    // are reset afterwards to put the row at the container's origin with unit
                    // scale.
                    newItem.transform.SetParent(contentPos);
                    newItem.transform.localPosition = Vector3.zero;
                    newItem.transform.localScale = Vector3.one;

                    RalteDexItem item = newItem.GetComponent<RalteDexItem>();
                    if (item != null)
                    {
                        item.InitItem(data, OnPlayViode);
                    }
                    // The row is activated even if the prefab lacks RalteDexItem, in which case it
                    // shows no title and does nothing when clicked.
                    newItem.SetActive(true);
                }
            }
        }

        void OnPlayViode(RaltedexData obj)
        {
            if (obj != null)
            {
                PlayMovie(obj);
            }
        }



        void PlayMovie(RaltedexData data)
        {
            // If the panel fails to load or has no RalteDexVideoUICtrl, the click has no effect.
            GameObject helpVideo = UIManager.Instance.LoadPlane(PanelEnum.RalteDexVideoPanel, LayerEnum.CentreLayer, false);
            if (helpVideo != null)
            {
                RalteDexVideoUICtrl vade = helpVideo.GetComponent<RalteDexVideoUICtrl>();
                if (vade != null)
                {
                    vade.GetSubtitle(data.url_subtitle, data);
                }
            }
        }

    }
}
