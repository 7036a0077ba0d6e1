/*
 * Shows one shortcut message entry, an emoticon icon with English, Chinese and third-line text,
 * and two buttons that play English or Chinese audio for it. Awake wires the buttons. Init stores
 * the ShortcutData, fills the texts and mirrors the layout for the left or right side. The sound
 * handlers read data.id, so Init must run before either button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageShortcut : MonoBehaviour {

    public Image icon;
    public Text txtEn;
    public Text txtCn;
    public Text txtPy;
    public Button btnCn;
    public Button btnEn;
    public Button btnMy;
    public RectTransform shortcutChild;

    public ShortcutData data;
    private void OnDestroy() {
        data = null;
        icon = null;
        shortcutChild = null;
        txtEn = txtCn = txtPy = null;
        btnCn = btnMy = btnEn = null;
    }
    private void Awake() {
        btnCn.onClick.AddListener (OnCnSound);
        btnEn.onClick.AddListener (OnEnSound);
    }

    public void Init(HorizontalDirection direction, ShortcutData data) {
        this.data = data;
        string icon_str = "";
        // The icon number is id + 1, zero-padded to four digits. For example, id 6 gives "0007"
        // and id 41 gives "0042". A number of 10000 or more leaves the suffix empty.
        int num = this.data.id + 1;
        if (num < 10) {
            icon_str += "000" + num;
        } else if (num < 100) {
            icon_str += "00" + num;
        } else if (num < 1000) {
            icon_str += "0" + num;
        } else if (num < 10000) {
            icon_str += num;
        }

        this.icon.sprite = UIManager.Instance.GetIcon ("EmoticonsIcon/icons" + icon_str);
        this.txtEn.text = data.en_txt;
        this.txtCn.text = data.cn_txt;
        this.txtPy.text = data.py_txt;
        RectTransform rectTransform = this.GetComponent<RectTransform>();

        // The two sides mirror each other. Left puts the item at x -30, the icon at 20 and the
        // text group at 180. Right puts the item at 30, the icon at 620 and the text at 10.
        if (direction == HorizontalDirection.Left) {
            rectTransform.anchoredPosition = new Vector2(-30, -12);
            this.icon.rectTransform.anchoredPosition = new Vector2 (20, 0);
            this.shortcutChild.anchoredPosition = new Vector2(180 ,0);
        } else {
            rectTransform.anchoredPosition = new Vector2 (30, -12);
            this.icon.rectTransform.anchoredPosition = new Vector2 (620, 0);
            this.shortcutChild.anchoredPosition = new Vector2 (10 ,0);
        }
    }

    private void OnEnSound() {
        // The audio paths use the raw id, with no +1 and no padding, unlike the icon. For example,
        // id 6 gives "emoticons/en_emoticon6.mp3".
        string path = "emoticons/en_emoticon" + data.id + ".mp3";
        PlaySound.Play3DSound(UserManager.current.ID, ResourceManager.ReadAudioClip(path, true), false);
    }

    private void OnCnSound() {
        string path = "emoticons/cn_emoticon" + data.id +".mp3";
        PlaySound.Play3DSound(UserManager.current.ID, ResourceManager.ReadAudioClip(path, true), false);
    }

}


/// <summary>
/// Holds the texts for one shortcut. The id selects both its icon and its sound files.
/// </summary>
public class ShortcutData {
    public int id;
    public string en_txt;
    public string py_txt;
    public string cn_txt;
}
