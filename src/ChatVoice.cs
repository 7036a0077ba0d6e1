/*
 * Renders a voice chat message inside a chat cell. Refresh reads the length from the message text
 * and shows either a download button or a play button, depending on whether ChatManager already
 * has the audio. Download callbacks check the message id, because the cell may be reused for
 * another message meanwhile. Playing runs a coroutine that drives a progress slider for
 * voiceLength seconds and broadcasts PLAY_VOICE so other instances stop; EXIT_VIEW and destruction
 * also stop playback.
 */
using System.Collections;
using SocktProtocol.Chat3D;
using UnityEngine;
using UnityEngine.UI;
using FenreLin.Event;
using Sound;
public class ChatVoice : ChatContentType {

    public float voiceLength;
    public Text txtVoice;
    public Button btnPlayVoice;
    public ChatMsg msg;
    public Slider playProgress;
    public Button btnDown;
    public Image downProgress1;
    public Image downProgress2;
    public Animation playAni;

    public GameObject playProgressBg;

    void Awake()
    {
        btnPlayVoice.onClick.AddListener(OnPlay);
        btnDown.onClick.AddListener(OnDown);

        ChatMessageProxyV2.Instance.AddEventListener(ChatEventType.PLAY_VOICE, this, OnOtherPlay);
        ChatMessageProxyV2.Instance.AddEventListener(ChatEventType.EXIT_VIEW, this, OnExitView);
    }

    private void OnDestroy()
    {
        ChatMessageProxyV2.Instance.RemoveAllEventListener(this);
        PlayStop();
    }
    /// <summary>
    /// Cancels the previous message's download before reuse. The length is the text before the
    /// first '^': for example, "4.5^..." gives 4.5, shown followed by a double quote, and a
    /// non-number gives 0.
    /// </summary>
    public override void Refresh(ChatMsg msg)
    {
        if (this.msg != null)
        {
            ChatMessageProxyV2.Instance.CancelDownVoice(this.msg.client_id);
        }
        Clear();
        this.msg = msg;
        float.TryParse(msg.message.Split('^')[0], out voiceLength);
        txtVoice.text = voiceLength.ToString() + "\"";
        playProgress.value = 0;
        // Naming the object after client_id is what lets PlayStop pass name to RemoveForbidPlay.
        name = this.msg.client_id;

        if (ChatManager.Instance.CheckAudio(msg.client_id))
        {
            SetBtnState(false);
        }
        else
        {
            downProgress1.fillAmount = downProgress2.fillAmount = 0;
            SetBtnState(true);
        }
    }

    private void SetActive(GameObject go,bool v)
    {
        if(go != null && go.activeSelf != v)
        {
            go.SetActive(v);
        }
    }


    public override void Clear()
    {
        PlayStop();
    }

    /// <summary>
    /// Both callbacks compare id with the current msg, so progress for an earlier message is
    /// ignored after reuse; a successful download hides the download button and shows play.
    /// </summary>
    private void OnDown()
    {
        ChatMessageProxyV2.Instance.DownVoice(msg.message, msg.client_id, (id, progress) =>
        {
            if (msg != null && msg.client_id == id)
            {
                downProgress1.fillAmount = downProgress2.fillAmount = progress;
            }
        }, (id, isOk) =>{
            if (msg != null && msg.client_id == id)
            {
                SetBtnState(!isOk);
            }
        });
    }

    /// <summary>
    /// Broadcasts its id so that every other listening ChatVoice stops through OnOtherPlay.
    /// </summary>
    private void OnPlay()
    {
        PlayStop();
        StartCoroutine("_PlayVoice");
        ChatMessageProxyV2.Instance.DispatchEvent(ChatEventType.PLAY_VOICE, msg.client_id);
    }

    private void SetBtnState(bool isDown)
    {
        SetActive(btnDown.gameObject, isDown);
        SetActive(playProgressBg,isDown);
        SetActive(btnPlayVoice.gameObject, !isDown);
    }

    private void OnOtherPlay(EventMessage info)
    {
        if (info.CheckData())
        {
            if (msg == null)
                return;
            string s = info.Read<string>();
            if (msg.client_id == s)
            {
                return;
            }
            PlayStop();
        }
    }

    private void OnExitView(EventMessage info)
    {
        Clear();
    }

    /// <summary>
    /// Waits one frame, then advances the slider by elapsed time: with a voiceLength of 4, the
    /// value is 0.25 after 1 s. A length of 0 skips the loop and stops at once.
    /// </summary>
    IEnumerator _PlayVoice()
    {
        SoundManager.SetForbidPlay(this.gameObject);
        yield return 0;
        float time = 0;
        ChatManager.Instance.GetVoice(msg.client_id);
        btnPlayVoice.interactable = false;
        
        playAni.Play();
        while (voiceLength > time)
        {
            yield return 0;
            time += Time.deltaTime;
            playProgress.value = time / voiceLength;
        }
        PlayStop();
    }

    /// <summary>
    /// The string-based StopCoroutine matches the string-based StartCoroutine in OnPlay; it also
    /// re-enables the play button.
    /// </summary>
    private void PlayStop()
    {
        SoundManager.RemoveForbidPlay(name);
        if (msg != null)
        {
            PlaySound.Stop2DSound(msg.client_id);
        }
        StopCoroutine("_PlayVoice");
        playAni.Stop();
        btnPlayVoice.interactable = true;
    }
}
