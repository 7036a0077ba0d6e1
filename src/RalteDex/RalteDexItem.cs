/*
 * Shows one help entry's title as a clickable list row and hands that entry to a callback on
 * click; InitItem stores the entry and callback, and the listener added in Start reads them only
 * when the row is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RalteDex
{
    public class RaltedexData
    {
        public int id;
        public string title;
        public string url_video;
        public string url_subtitle;
    }
    public class RalteDexItem : MonoBehaviour
    {
        public Text content;
        RaltedexData data;
        Button btn;
        Action<RaltedexData> call;
        void Start()
        {
            btn = GetComponent<Button>();
            if (btn == null)
            {
                btn = gameObject.AddComponent<Button>();
            }
            btn.onClick.AddListener(() => {
                if (call != null)
                    call(data);
            });
        }

        public void InitItem(RaltedexData d, Action<RaltedexData> cb)
        {
            // A null entry leaves any earlier data, callback and text unchanged.
            if (d == null) return;

            data = d;
            call = cb;
            content.text = d.title;
        }

    }
}
