/*
 * Static UI and string helpers. They size full-screen backgrounds to a canvas, gate room entry
 * during village battles, and load avatar icons or nationality flags. They also format numbers,
 * durations and truncated text, measure text in pixels, set layers and collect components
 * recursively, filter emoji, and look up avatar colours by name. Apart from the emoji pattern list
 * they hold no state of their own, reading singletons such as UIManager, LanguageManager and
 * Configuration instead.
 */
using CustomData;
using DG.Tweening;
using SimpleJson;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZenretecPlayerSpace;
using FenreLin;
using FenreLin.Event;

internal class CommonTools
{
    /// <summary>
    /// 全屏背景图自适应分辨率
    /// </summary>
    /// <param name="_background"></param>
    /// <param name="_isInside">是否是取内部最大的那块区域</param>
    public static void ResetBackgroundSize(RectTransform _background, bool _isInside)
    {
        if (_background != null)
        {
            bool isNoCanvas = true;

            Graphic[] graphics = _background.GetComponentsInChildren<Graphic>();
            if (graphics != null && graphics.Length > 0)
            {
                for (int i = graphics.Length - 1; i >= 0; i--)
                {
                    if (ResetBackgroundSize(_background, graphics[i].canvas.GetComponent<RectTransform>(), _isInside))
                    {
                        isNoCanvas = false;
                        break;
                    }
                }
            }

            if (isNoCanvas)
            {
                Canvas[] allCanvas = UnityEngine.Object.FindObjectsOfType<Canvas>();
                if (allCanvas != null && allCanvas.Length > 0)
                {
                    for (int i = allCanvas.Length - 1; i >= 0; i--)
                    {
                        if (ResetBackgroundSize(_background, allCanvas[i].GetComponent<RectTransform>(), _isInside))
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 全屏背景图自适应分辨率
    /// </summary>
    /// <param name="_background"></param>
    /// <param name="_canvasRect"></param>
    /// <param name="_isInside">是否是取内部最大的那块区域</param>
    public static bool ResetBackgroundSize(RectTransform _background, RectTransform _canvasRect, bool _isInside)
    {
        if (_background != null)
        {
            CanvasScaler cs = _canvasRect.GetComponent<CanvasScaler>();
            if (cs != null)
            {
                _background.anchorMin = _background.anchorMax = Vector2.one * 0.5f;
                _background.anchoredPosition3D = Vector3.zero;

                float sizeX = _canvasRect.rect.height / cs.referenceResolution.y * cs.referenceResolution.x;
                float sizeY = _canvasRect.rect.width / cs.referenceResolution.x * cs.referenceResolution.y;

                if (_isInside)
                {
                    if (sizeY > _canvasRect.rect.height)
                    {
                        _background.sizeDelta = new Vector2(sizeX, _canvasRect.rect.height);
                    }
                    else
                    {
                        _background.sizeDelta = new Vector2(_canvasRect.rect.width, sizeY);
                    }
                }
                else
                {
                    if (sizeY < _canvasRect.rect.height)
                    {
                        _background.sizeDelta = new Vector2(sizeX, _canvasRect.rect.height);
                    }
                    else
                    {
                        _background.sizeDelta = new Vector2(_canvasRect.rect.width, sizeY);
                    }
                }

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 在村庄战池子伤中判断是否可进入房间
    /// </summary>
    /// <returns></returns>
    public static bool IsCanEnterRoomInVillageBattle(CustomData.Map.MapType room_type, bool isStall = false)
    {
        if (ZenretecGame.CurrentGameModule == MainGameModule.Lobby && ZenretecGame.ChildModule == MainGameChildModule.VillageBattle)
        {
            if (   room_type == CustomData.Map.MapType.Factory
                || room_type == CustomData.Map.MapType.CTFGame
                || room_type == CustomData.Map.MapType.RacingLobby
                || room_type == CustomData.Map.MapType.ShowRoom
                || room_type == CustomData.Map.MapType.BaberShop
                || room_type == CustomData.Map.MapType.FacultyLobby
                || room_type == CustomData.Map.MapType.LivingRoom
                || room_type == CustomData.Map.MapType.Library
                || isStall)
            {
                if (isStall)
                {
                    PopupEx.ShowTips(LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "VillageBattleCannotStand"), PopupTxtColor.white, PopupBgColor.black);
                }
                else
                {
                    PopupEx.ShowTips(LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "VillageBattleCannotEnterRoom"), PopupTxtColor.white, PopupBgColor.black);
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 设置头像或国旗
    /// </summary>
    /// <param name="img"></param>
    /// <param name="user_id"></param>
    /// <param name="nationality"></param>
    public static Sprite SetAvatarIconOrFlag(Image img, int user_id, string nationality = null, Action<UnityEngine.Sprite> call = null)
    {
        if (img == null)
        {
            Debug.LogError("[CommonTools.SetAvatarIconOrFlag] img is null. please check. ");
            return null;
        }
        if (img.sprite == null)
        {
            img.sprite = UIManager.Instance.defaultIcon;
        }

        if (LanguageManager.Instance.CurrentLanguage == AppLanguage.cn || string.IsNullOrEmpty(nationality))
        {
            if (user_id <= 0)
            {
                Debug.LogError("[CommonTools.SetAvatarIconOrFlag] user_id is wrong . please check. user_id=" + user_id);
                return null;
            }
            Debug.Log("[CommonTools.SetAvatarIconOrFlag] GetUserAttribute ! user_id:" + user_id);
            Avatar3D.BuildAvatar.Instance.GetUserAttribute(user_id, (CharacterSpace.RoleAttribute rattribute) =>
            {
                if (rattribute != null)
                {
                    Debug.Log("[CommonTools.SetAvatarIconOrFlag] Get the AvatarIcon Rattribute Done! user_id:" + user_id + ",rattribute.GetHeadIconId():" + rattribute.GetHeadIconId());
                    PictureDrawManager.Instance.AddDraw(new PictureId(rattribute.GetHeadIconId()), rattribute, () =>
                    {
                        // The image may have been destroyed before the drawing finished.
                        if (img != null)
                        {
                            Sprite sp = PictureDrawManager.Instance.GetSprite(rattribute.GetHeadIconId());
                            if (sp != null)
                            {
                                img.sprite = sp;
                            }
                            else
                            {
                                img.sprite = UIManager.Instance.defaultIcon;
                                Debug.Log("[CommonTools.SetAvatarIconOrFlag] Create the AvatarIcon Failed! user_id:" + user_id + ",rattribute.GetHeadIconId:" + rattribute.GetHeadIconId());
                            }

                            if (call != null)
                            {
                                call.Invoke(sp);
                            }
                        }
                        else
                        {
                            Debug.Log("CommonTools.SetAvatarIconOrFlag:" + "userId:" + user_id + "image is null!");
                        }

                    });
                }
                else
                {
                    Debug.LogError("[CommonTools.SetAvatarIconOrFlag]:" + "userId:" + user_id + "rattribute is null!");
                }
            });
        }
        else
        {
            if (NationalityManager.hasInstance)
            {
                if (string.IsNullOrEmpty(nationality))
                {
                    Debug.LogError("[CommonTools.SetAvatarIconOrFlag] nationality is null. please check. userid:" + user_id);
                }
                else
                {
                    string path = NationalityManager.Instance.FindNationality(nationality.ToLower());
                    Debug.Log("[CommonTools.SetAvatarIconOrFlag] userid:" + user_id + "_ nationality:" + nationality + "_ path:" + path);
                    Sprite sp = UIManager.Instance.GetIcon(path);
                    if (sp != null)
                    {
                        img.sprite = sp;
                    }
                }
            }
            else
            {
                Debug.LogError("[CommonTools.SetAvatarIconOrFlag] NationalityManager.hasInstance is null. please check. ");
            }
        }
        return img.sprite;
    }

    //Format Number into money notation, say 10000 into 10,000
    public static string FormatNumToMoney(long num)
    {
        string tempResult = "";
        string tempString = num.ToString();
        int counter = 0;
        for (int i = tempString.Length - 1; i >= 0; i--)
        {
            counter++;
            tempResult = tempString[i].ToString() + tempResult;

            if (counter % 3 == 0 && i > 0)
            {
                tempResult = "," + tempResult;
            }
        }
        return tempResult;
    }

    //文本超出显示...
    public static void FormatTheTextSize(Text _txt, string _str, int length)
    {
        if (_str.Length > length)
        {
            _txt.text = _str.Substring(0, length) + "...";
        }
        else
        {
            _txt.text = _str;
        }
    }

    /// <summary>
    /// Null gives an empty string; longer text keeps its first length characters plus "...", so
    /// "abcdef" with 3 becomes "abc...".
    /// </summary>
    public static string TrimTextSize(string _str, int length)
    {
        string str = "";
        if (_str == null) return str;

        if (_str.Length > length)
        {
            str = _str.Substring(0, length) + "...";
        }
        else
        {
            str = _str;
        }

        return str;
    }

    //去除字符串中的数字
    public static string RemoveNumber(string _str)
    {
        int result;
        string newStr = "";
        for (int i = 0; i < _str.Length; i++)
        {
            if (!int.TryParse(_str[i].ToString(), out result))
            {
                newStr += _str[i].ToString();
            }
        }

        return newStr;
    }

    //判断是否是非法字符串
    public static string CheckStringIsNull(string value)
    {
        string str = value;

        if (string.IsNullOrEmpty(str))
        {
            str = "";
        }

        return str;
    }

    /// <summary>
    /// With isAllChild, GetComponentsInChildren covers go itself and its active descendants.
    /// </summary>
    public static void SetGoLayer(GameObject go, int layer, bool isAllChild = true)
    {
        if (go != null)
        {
            if (isAllChild)
            {
                foreach (Transform t in go.GetComponentsInChildren<Transform>())
                {
                    t.gameObject.layer = layer;
                }
            }
            else
            {
                go.layer = layer;
            }
        }
    }

    /// <summary>
    /// length is a pixel width. Glyph advances are summed, and once the total exceeds it the text
    /// becomes the characters that fitted plus "...". RequestCharactersInTexture must run first so
    /// GetCharacterInfo finds glyphs at this size and style.
    /// </summary>
    public static void FormatPixelTextSize(Text _txt, string _str, int length)
    {
        Font f = _txt.font;

        f.RequestCharactersInTexture(_str, _txt.fontSize, _txt.fontStyle);
        CharacterInfo characterInfo;
        characterInfo = new CharacterInfo();
        char[] arrChar = _str.ToCharArray();
        _str = "";

        int countPixel = 0;
        for (int i = 0; i < arrChar.Length; i++)
        {
            f.GetCharacterInfo(arrChar[i], out characterInfo, _txt.fontSize);
            countPixel += characterInfo.advance;

            if (countPixel > length)
            {
                _txt.text = _str + "...";
                return;
            }
            _str += arrChar[i].ToString();
        }

        _txt.text = _str;
    }

    /// <summary>
    /// Sums the horizontal advance of each character, after requesting the glyphs, to give the
    /// string's width in pixels.
    /// </summary>
    public static float CharacterPixel(Font myFont, int fontSize, string stringContent, FontStyle myFontStyle = FontStyle.Normal)
    {
        Font f = myFont;
        int size = fontSize;
        string content = stringContent;

        f.RequestCharactersInTexture(content, size, myFontStyle);
        CharacterInfo characterInfo;
        float countPixel = 0f;
        for (int i = 0; i < content.Length; i++)
        {
            f.GetCharacterInfo(content[i], out characterInfo, size);
            countPixel += characterInfo.advance;
        }

        return countPixel;
    }

    /// <summary>
    /// Splits seconds into days, hours, minutes and seconds, appending each non-zero count followed
    /// by localized text for keys "11" to "14". Example: 90061 gives 1 day (86400), 1 hour (3600),
    /// 1 minute and 1 second. Zero or negative input gives an empty string.
    /// </summary>
    public static string TimeTransform(int time)
    {
        string resultTime = "";
        if (time >= 0)
        {
            //计算出天，时，分，秒
            int tempDay = time / 3600 / 24;
            int tempHour = (time - tempDay * 86400) / 3600;
            int tempMin = (time - tempDay * 86400 - tempHour * 3600) / 60;
            int tempSec = time - tempDay * 3600 * 24 - tempHour * 3600 - tempMin * 60;

            if (tempDay != 0)
            {
                resultTime = tempDay + LanguageManager.Instance.GetLanguageValue(PanelEnum.None,"11");
            }
            if (tempHour != 0)
            {
                resultTime = resultTime + tempHour + LanguageManager.Instance.GetLanguageValue(PanelEnum.None, "12");
            }
            if (tempMin != 0)
            {
                resultTime = resultTime + tempMin + LanguageManager.Instance.GetLanguageValue(PanelEnum.None, "13");
            }
            if (tempSec != 0)
            {
                resultTime = resultTime + tempSec + LanguageManager.Instance.GetLanguageValue(PanelEnum.None, "14");
            }
        }

        return resultTime;
    }

    /// <summary>
    /// Depth-first over every descendant of tf, excluding tf itself, appending each T found. tlist
    /// must already exist and is not cleared.
    /// </summary>
    public static void GetAll<T>(Transform tf, ref List<T> tlist) where T : Component
    {
        if (tf)
        {
            foreach (Transform item in tf)
            {
                var comp = item.GetComponent<T>();
                if (comp != null)
                {
                    tlist.Add(comp);
                }
                if (item.childCount > 0)
                {
                    GetAll<T>(item, ref tlist);
                }
            }
        }
    }
    /// <summary>
    /// isAllFormat => 全格式化例如：00:00:00
    /// </summary>
    public static string FormatTime(float seconds, bool isAllFormat = false)
    {
        if (seconds <= 0)
        {
            return "00";
        }

        var strTemp = string.Empty;
        int iHour = (int)(seconds / 3600);

        if (isAllFormat || iHour > 0)
        {
            strTemp = (iHour > 9 ? "" : "0") + iHour + ":";
        }
        int iMinit = (int)((seconds % 3600) / 60);
        if (isAllFormat || iHour > 0 || iMinit > 0)
        {
            strTemp += (iMinit > 9 ? "" : "0") + iMinit + ":";
        }

        int iSecond = (int)(seconds % 60);
        if (isAllFormat || iHour > 0 || iMinit > 0 || iSecond > 0)
        {
            strTemp += (iSecond > 9 ? "" : "0") + iSecond;
        }

        return strTemp;
    }

    /// <summary>
    /// Hours rounded to two decimals, e.g. 5400 gives "1.5".
    /// </summary>
    public static string GetHours(float seconds)
    {
        float second = seconds / 3600;
        return Math.Round(second, 2).ToString();
    }

    /// <summary>
    /// Unicode surrogates, private-use and unassigned characters, plus the U+2702 to U+27B0 range.
    /// </summary>
    static List<string> patten = new List<string>()
    {
        @"\p{Cs}",
        @"\p{Co}",
        @"\p{Cn}",
        @"[\u2702-\u27B0]"
     };
    /// <summary>
    /// True if any pattern matches anywhere in the string.
    /// </summary>
    public static bool FilterEmoji(string addedChar)
    {
        if (patten.Count > 0)
        {
            bool isMatch = false;
            for (int i = 0; i < patten.Count; i++)
            {
                isMatch = Regex.IsMatch(addedChar, patten[i]);
                if (isMatch)
                {
                    break;
                }
            }
            return isMatch;
        }
        return false;
    }

    public enum StringToColorType:int
    {
        ZenretecHair,
        ZenretecSkin,
        ZenretecEyebrow,
    }

    /// <summary>
    /// Starts from opaque white and keeps it unless both strings are non-empty and the lookup
    /// succeeds. The table name is the enum name, "_" and _type, e.g. "ZenretecHair_" followed by
    /// _type.
    /// </summary>
    public static Color32 ParseStringToColor32(StringToColorType _stType, string _type, string _key, float _defAlpha = 1.0f)
    {
        Color32 tempColor = new Color32(255, 255, 255, 255);
        if (!string.IsNullOrEmpty(_type) && !string.IsNullOrEmpty(_key))
        {
            switch (_stType)
            {
                case StringToColorType.ZenretecHair:
                case StringToColorType.ZenretecSkin:
                case StringToColorType.ZenretecEyebrow:
                    ParseStringToColor32(_stType + "_" + _type, _key, _defAlpha, ref tempColor);
                    break;
            }
        }

        return tempColor;
    }

    /// <summary>
    /// Finds _key in the named table of Configuration.AvatarColorList, reusing _type to hold the
    /// colour string, and parses it as an HTML colour. RGB come from that colour, but alpha always
    /// comes from _defAlpha, so 0.5 gives 127 after byte truncation.
    /// </summary>
    static void ParseStringToColor32(string _type, string _key, float _defAlpha, ref Color32 _color)
    {
        Dictionary<string, string> tempDic;
        if (
            Configuration.AvatarColorList != null &&
            Configuration.AvatarColorList.TryGetValue(_type, out tempDic) &&
            tempDic != null && tempDic.Count > 0
            )
        {
            if (tempDic.TryGetValue(_key, out _type) && !string.IsNullOrEmpty(_type))
            {
                Color ctemp;
                if (ColorUtility.TryParseHtmlString(_type, out ctemp))
                {
                    _color.r = (byte)(ctemp.r * 255);
                    _color.g = (byte)(ctemp.g * 255);
                    _color.b = (byte)(ctemp.b * 255);
                    _color.a = (byte)(_defAlpha * 255);
                }
            }
        }
    }
}
