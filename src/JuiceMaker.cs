using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The juice maker of a juice shop: the juice chosen on the juice tab, with its name and the
/// amount of it in the backpack.
/// </summary>
public class JuiceMaker : MonoBehaviour
{
    public Text juiceName;
    public Text juiceAmount;
    private string juiceId;

    public void Initialize(string itemId)
    {
        juiceId = itemId;
        juiceName.text = ItemManager.main.GetItemDataById(itemId).name;
        RefushMaterial();
    }

    /// <summary>Shows the backpack's amount of the chosen juice again.</summary>
    public void RefushMaterial()
    {
        if (juiceId != null)
        {
            juiceAmount.text = Shop3DManager.GetItemAmount(juiceId).ToString();
        }
    }
}
