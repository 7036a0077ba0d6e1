using UnityEngine;

/// <summary>
/// The age field of the registration: it holds the age chosen on the age dial.
/// </summary>
public class ChooseAge : MonoBehaviour
{
    public int age;

    public void SelectValue(int value)
    {
        age = value;
    }
}
