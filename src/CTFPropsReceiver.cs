/*
 * Runs a short timed use action for the local player: OnUse refuses repeat use with a warning tip,
 * may switch the player into the Cast behaviour, then schedules Hold, Cast and OnComplete. Hold
 * spawns a small cube at the player's right hand, and Cast launches it with ParabolaMove toward
 * this object. The parabola callback destroys the cube and clears isUsing, while OnComplete
 * returns the player to Idle if still casting.
 */
using UnityEngine;
using FenreLin.Language;

public class CTFPropsReceiver : MonoBehaviour
{
    /// <summary>
    /// Set in OnUse and cleared only in OnExecuteBehaveComplete, once the thrown cube has been
    /// destroyed.
    /// </summary>
    private bool isUsing;
    private ZenretecPlayer zenretec;

    private GameObject props;

    void Start()
    {

    }

    void OnDestroy()
    {
        zenretec = null;
        props = null;
    }

    public void OnUse()
    {
        Debug.Log("mouse down!");
        if (isUsing)
        {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, PanelEnum.CTFGameUI, "14"), StringType.warning);
            return;
        }
        if (Zenretec() && zenretec.Behavior.IsExecuteBehave())
        {
            zenretec.Behavior.ExecuteBehave(SynchronizationBehavior.BehaviourState.Cast, transform.position, null);
        }
        isUsing = true;
        // Invoke finds these methods by name, so renaming them silently breaks the sequence; by
        // delay the order is Hold at 0.1s, Cast at 0.2s, then OnComplete at 0.5s.
        Invoke("OnComplete", 0.5f);
        Invoke("Hold", 0.1f);
        Invoke("Cast", 0.2f);
    }

    void Hold()
    {
        props = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // Removes the cube's collider so the carried prop does not collide with anything.
        DestroyObject(props.GetComponent<BoxCollider>());
        props.transform.position = zenretec.Body.rightHand.transform.position;
        props.transform.localScale = Vector3.one * 0.1f;
        props.SetActive(true);
    }

    void Cast()
    {
        if (props == null)
        {
            return;
        }
        ParabolaMove command = props.AddComponent<ParabolaMove>();
        Vector3 end = Vector3.one * 0.6f;
        command.ParabolaProp(gameObject.transform.position, 0.3f, OnExecuteBehaveComplete, end);
        PlaySound.Play2DSound(SoundURLConfig.Instance.THROW_CHUNK, false, false);
    }

    void OnComplete()
    {
        OnHitObject();
        if (Zenretec() && zenretec.BrBehavior.CurState == SynchronizationBehavior.BehaviourState.Cast)
        {
            zenretec.BrBehavior.ExecuteBehave(SynchronizationBehavior.BehaviourState.Idle, transform.position, null);
        }
    }

    void OnHitObject()
    {
    }

    bool Zenretec()
    {
        if (CharacterControl.main != null && CharacterControl.main.me != null)
        {
            zenretec = CharacterControl.main.me;
            if (zenretec != null)
            {
                return true;
            }
        }
        return false;
    }

    void OnExecuteBehaveComplete()
    {
        if (props != null)
        {
            Destroy(props);
            isUsing = false;
        }
    }
}
