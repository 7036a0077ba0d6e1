/*
 * Walks the minimap of the 3D world through one sequence on WorldFixture's scene. It opens the
 * map, checks that it follows the player, turns its arrows with the camera, zooms, goes full
 * screen, shows an icon's tip while it is pressed, and closes full screen back to zoom 1. Each
 * step relies on the state the previous ones leave, so their order matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The minimap of the 3D world (the scene's minimap canvas, with the city's landmark outdoors).</summary>
public class MiniMapTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public MiniMapTests(WorldFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void TheMinimapFollowsThePlayerZoomsOpensFullScreenAndTipsItsIcons()
    {
        MiniMap map = MiniMap.Instance;
        MinimapUI bar = MinimapUI.Instance;
        // The minimap must be off before its open button is pressed.
        app.RunUntil(() => !map.IsMiniMapEnable, 10);
        bar.minimapOpenBtn.onClick.Invoke();
        Assert.True(map.MMUIRoot.gameObject.activeSelf);

        CharacterControl.main.me.transform.position = new Vector3(2f, 0f, 1f);
        // The player at (2, 0, 1) puts the marker root at (-20, -10): x and z each scaled by -10.
        app.RunUntil(() => map.StaticsMarkerTransform.anchoredPosition.Equals(new Vector2(-20f, -10f)), 10);
        MiniMapItemUI icon = map.StaticsMarkerTransform.GetComponentsInChildren<MiniMapItemUI>().First(i => i.MapItem.IconEnum == MMIconEnum.City);
        Assert.Equal(new Vector2(50f, 20f), icon.Graphic.rectTransform.anchoredPosition);
        Assert.Equal("City", icon.transform.Find("Text").GetComponent<Text>().text);
        // The arrows, the minimap's and the HUD's, turn with the camera.
        Camera.main.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Player.Run(1, 10);
        // A camera yaw of 90 turns both arrows to 270 degrees about z, within one degree.
        Assert.Equal(270f, UIManager.Instance.GetObject<RectTransform>(PanelEnum.MainPlane, "PlayerIcon").eulerAngles.z, 1);
        Assert.Equal(270f, map.PlayerIcon.rectTransform.eulerAngles.z, 1);

        bar.zoomInBtn.onClick.Invoke();
        // One zoom-in step takes the zoom from 1 to 1.1.
        Assert.Equal(1.1f, map.ZoomValue, 3);
        bar.minimapFullScreenOpenBtn.onClick.Invoke();
        // The sorting order changes at once, while the size is checked only after the resize
        // animation ends.
        Assert.Equal(100, map.m_Canvas.sortingOrder);
        app.RunUntil(() => !map.IsSizeChanging, 10);
        Assert.Equal(1600f, map.MMUIRoot.sizeDelta.x, 0);
        Assert.Equal(1080f, map.MMUIRoot.sizeDelta.y, 0);
        Assert.Equal(320f, map.MMUIRoot.anchoredPosition.x, 0);

        // The tip shows while the icon is pressed, for an icon of any group.
        var press = new PointerEventData(null) { position = new Vector2(10f, 10f) };
        icon.MapItem.ItemGroup = MMItemGroupEnum.Others;
        icon.OnPointerDown(press);
        OreFloatTips tip = UIManager.Instance.GetObject<OreFloatTips>(PanelEnum.TipsPlane, "OreFloatTips");
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("City", tip.txt.text);
        icon.OnPointerUp(press);
        Assert.False(tip.gameObject.activeSelf);

        bar.minimapFullScreenCloseBtn.onClick.Invoke();
        Assert.False(map.IsFullScreen);
        // Closing full screen returns the zoom from 1.1 to 1.
        Assert.Equal(1f, map.ZoomValue);
    }
}
