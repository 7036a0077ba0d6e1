using UnityEngine;
using UnityEngine.UI;

/// <summary>One digit of a number shown with sprites (the pop-ups' counts): its image shows the digit's sprite.</summary>
public class NumberChar : MonoBehaviour
{
    /// <summary>The sprites of the digits 0 to 9.</summary>
    public Sprite[] numbers = new Sprite[10];
    public int value;

    public void SetValue(int value)
    {
        this.value = value;
        Image image = GetComponent<Image>();
        if (image != null && value >= 0 && value < numbers.Length)
        {
            image.sprite = numbers[value];
        }
    }
}
