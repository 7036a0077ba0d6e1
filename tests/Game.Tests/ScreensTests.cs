/*
 * Exercises UI pieces that work without a server: the common tips dialog, the gender popup, the
 * SettingTemp01 stepper and the hover tip. Buttons are pressed by invoking their onClick after
 * looking them up through UIManager by panel and child name. Player.Run pumps frames where a panel
 * needs them to load or close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The screens and UI helpers that need no server.</summary>
public class ScreensTests : Scene
{
    static void Click(PanelEnum panel, string child)
    {
        // Looks the button up by child name under the panel and invokes its click, as a tap would.
        UIManager.Instance.GetObject<Button>(panel, child).onClick.Invoke();
    }

    [Fact]
    public void CommonTipRunsTheChosenActionAndCloses()
    {
        var chosen = new List<string>();
        TipsManager.Instance.ShowCommonTips("Tips", "Go on?", () => chosen.Add("ok"), () => chosen.Add("cancel"), "Yes", "No");
        Assert.Equal("Go on?", UIManager.Instance.GetObject<Text>(PanelEnum.CommonTips, "Txt_Content").text);
        Click(PanelEnum.CommonTips, "Btn_Ok");
        Assert.False(UIManager.Instance.ActiveSelfPanel("CommonTips"));

        // With these extra flags, Cancel runs its action but leaves the dialog open.
        TipsManager.Instance.ShowCommonTips("Tips", "Again?", () => chosen.Add("ok"), () => chosen.Add("cancel"), "Yes", "No", true, true, true, false);
        Click(PanelEnum.CommonTips, "Btn_Cancel");
        Assert.True(UIManager.Instance.ActiveSelfPanel("CommonTips"));
        // Each action ran once, in the order of the two presses.
        Assert.Equal(new[] { "ok", "cancel" }, chosen);
    }

    [Fact]
    public void GenderPopupGivesThePickedGenderAndCloses()
    {
        var popup = UIManager.Instance.LoadPlane(PanelEnum.PopupGender, LayerEnum.CentreLayer, false).GetComponent<PopupGender>();
        Player.Run(1, 0);
        int gender = -1;
        // Init is private, so it is called by reflection with the title, the text, the gender
        // callback and the button label.
        typeof(PopupGender).GetMethod("Init", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(popup, new object[] { "Gender", "Who are you?", (System.Action<int>)(g => gender = g), "OK" });
        // Turning on Toggle_2 is expected to report gender 1 on OK.
        popup.transform.Find("Content/ContentBackground/Genders/Toggle_2").GetComponent<Toggle>().isOn = true;
        Click(PanelEnum.PopupGender, "CommonBtnOk");
        Player.Run(1, 0);
        Assert.Equal(1, gender);
        Assert.Null(UIManager.Instance.GetPlaneGameObject("PopupGender"));
    }

    [Fact]
    public void StepperStopsAtTheEndOfItsRange()
    {
        var stepper = new GameObject("Stepper").AddComponent<SettingTemp01>();
        stepper.btnAdd = new GameObject("Add", typeof(Button)).GetComponent<Button>();
        stepper.btnSub = new GameObject("Sub", typeof(Button)).GetComponent<Button>();
        stepper.txtValue = new GameObject("Value", typeof(Text)).GetComponent<Text>();
        float value = 1;
        // With range 0 to 3 and a start of 1, two clicks reach 3; after that the plus button is
        // disabled, so the last two clicks change nothing.
        stepper.Init(new Vector2(0, 3), up => value += up ? 1 : -1, () => value, () => value.ToString());
        for (int i = 0; i < 4; i++)
        {
            stepper.btnAdd.onClick.Invoke();
        }
        Assert.Equal(3, value);
        Assert.Equal("3", stepper.txtValue.text);
        Assert.False(stepper.btnAdd.interactable);
        Assert.True(stepper.btnSub.interactable);
    }

    [Fact]
    public void HoverTipShowsTheObjectsText()
    {
        UIManager.Instance.LoadPlane(PanelEnum.TipsPlane, "TipsLayer", false);
        var go = new GameObject("Icon");
        // The tips plane is loaded first, since the float tip is looked up under it.
        FloatStringGameObject.AddGameObjectFloatStringTips(go, "hi");
        go.GetComponent<FloatStringGameObject>().ShowOrHide(true);
        var tip = UIManager.Instance.GetObject<TxtFloatTips>(PanelEnum.TipsPlane, "TxtFloatTips");
        Assert.True(tip.isShow);
        Assert.Equal("hi", tip.txt.text);
    }
}
