using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CustomUI
{
    /// <summary>
    /// The game's input field: it tells its listeners when the user selects it, so that the
    /// virtual keyboard can type into it.
    /// </summary>
    public class CustomInputField : InputField
    {
        public event Action<CustomInputField> OnSelectEvent;

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (OnSelectEvent != null)
            {
                OnSelectEvent(this);
            }
        }
    }
}
