/*
 * Holds the state of the start-up message, meaning its text, whether the loading mark shows and
 * whether the view is visible. Showing sets all three, and hiding clears parts of that state.
 */
using UnityEngine;

namespace FenreLin.AppMain
{
    /// <summary>
    /// The start-up message view: the text shown while the app starts, checks and downloads.
    /// </summary>
    public class AppView : SingletonBehaviour<AppView>
    {
        public string message { get; private set; }
        public bool showLoading { get; private set; }
        public bool visible { get; private set; }

        public void ShowUI(string msg, bool loading, int progress = 0)
        {
            message = msg;
            showLoading = loading;
            visible = true;
            Debug.Log("[AppView] " + msg);
        }

        public void HideUI(bool hideMessage, bool hideLoading, bool hideBackground, bool hideProgress)
        {
            if (hideMessage)
            {
                message = "";
            }
            if (hideLoading)
            {
                showLoading = false;
            }
            // The view stays visible unless both the message and the background are hidden. With
            // hideMessage true and hideBackground false, visible stays true.
            visible = !(hideMessage && hideBackground);
        }
    }
}
