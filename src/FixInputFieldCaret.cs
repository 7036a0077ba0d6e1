/*
 * Repositions an input field's caret when the field is selected: one frame later it moves the
 * caret child to the text component's local position raised by offset. The isSystem flag picks
 * which field component supplies the text component, and the two branches otherwise do identical
 * work.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

using CustomUI;

public class FixInputFieldCaret : MonoBehaviour, ISelectHandler
{
    public bool isSystem = true;
    public float offset = 40;

    public void OnSelect(BaseEventData eventData)
    {
        StartCoroutine(FixCaret());
    }

    IEnumerator FixCaret()
    {
        // Waits one frame, so the lookup and move run after this frame's select handling rather
        // than inside it.
        yield return 0;
        if (isSystem)
        {
            InputField inputField = this.gameObject.GetComponent<InputField>();
            if (inputField != null)
            {
                RectTransform holderRect = inputField.textComponent.gameObject.GetComponent<RectTransform>();
                // Find searches direct children by exact name, so an object named "Search" needs a
                // child "Search Input Caret"; if none exists, nothing moves.
                RectTransform caretRect = this.transform.Find(this.gameObject.name + " Input Caret") as RectTransform;
                if (caretRect != null && holderRect != null)
                {
                    // With the text at (0, 10, 0) and offset 40, the caret goes to (0, 50, 0);
                    // only local position changes.
                    caretRect.localPosition = holderRect.localPosition + Vector3.up * offset;
                }
            }
        }
        else
        {
            CustomInputField inputField = this.gameObject.GetComponent<CustomInputField>();
            if (inputField != null)
            {
                RectTransform holderRect = inputField.textComponent.gameObject.GetComponent<RectTransform>();
                RectTransform caretRect = this.transform.Find(this.gameObject.name + " Input Caret") as RectTransform;
                if (caretRect != null && holderRect != null)
                {
                    caretRect.localPosition = holderRect.localPosition + Vector3.up * offset;
                }
            }
        }
    }
}
