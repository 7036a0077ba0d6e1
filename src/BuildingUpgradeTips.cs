using UnityEngine;

/// <summary>The panel that tells why a building can't be upgraded (its child Txt_Content).</summary>
public class BuildingUpgradeTips : MonoBehaviour
{
    public void OpenPlane(string text)
    {
        Debug.Log("[BuildingUpgradeTips.OpenPlane] " + text);
        gameObject.SetActive(true);
        UIManagerEx.Txt(UIManager.Instance, PanelEnum.BuildingUpgradeTips, "Txt_Content", text);
    }
}
