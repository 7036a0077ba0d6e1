/*
 * Sets up the avatar beside a chat row. It resolves the sender's role attributes, then shows
 * either the system or the player frame, places the head on the row's side and loads its icon.
 * Lookup tries local sources first and falls back to an asynchronous fetch, and in that case
 * SetHead runs only from the callback. An icon that has not been drawn yet is requested from
 * PictureDrawManager and filled in later by SetRightIcon.
 */
using UnityEngine;
using UnityEngine.UI;
using CharacterSpace;
public class Messagehead : MonoBehaviour
{
    public Toggle system;
    public Toggle zenretec;
    public Image zenretecImage;
    public RectTransform head;

    private string headIconId;
    private CharacterSpace.RoleAttribute roleAttribute;
    private bool isSystem;
    private void OnDestroy()
    {
        head = null;
        roleAttribute = null;
        zenretecImage = null;
        zenretec = system = null;
    }
    /// <summary>
    /// Right-side heads are mirrored with scale (-1, 1) and shifted by ChatHistory.messageHight.
    /// Their attributes come from the current user rather than from senderId.
    /// </summary>
    public void Init(HorizontalDirection direction, int senderId, bool isSystem)
    {
        Vector2 scale = Vector2.one;
        int positionX = 0;
        this.isSystem = isSystem;
        if (direction==HorizontalDirection.Right)
        {
            scale = new Vector2(-1, 1);
            positionX = ChatHistory.messageHight;
            roleAttribute = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID).Attribute;
        }
        else
        {
            ZenretecPlayer zenretecPlayer= CharacterManager.main.GetZenretecPlayer(senderId);

            if (zenretecPlayer!=null)
            {
                roleAttribute = zenretecPlayer.Attribute;
               
            }
            else
            {
                // A sender with no player object is looked up in friend data and then in the user
                // pool before falling back to BuildAvatar.
                FriendDataModel friend= DataPool.GetFriendData(senderId);
                if (friend!=null)
                {
                    roleAttribute = friend;
                }
                else if (DataPool.GetOneInUserPool(senderId)!=null)
                {
                    roleAttribute = DataPool.GetOneInUserPool(senderId);
                }
                else
                {
                    // The fetched attribute is cached in the user pool so later rows find it
                    // locally, and a null result leaves the head unset. The early return keeps
                    // SetHead from running before an attribute exists.
                    Avatar3D.BuildAvatar.Instance.GetUserAttribute(senderId,rattribute=> {
                        if (rattribute!=null)
                        {
                            roleAttribute = rattribute;
                            DataPool.AddUserToPool(rattribute);
                            SetHead(positionX, scale);
                        }
                    });
                    return;
                }

            }
        }
        SetHead(positionX, scale);

    }
    private void SetHead(float positionX, Vector2 scale)
    {
        Sprite sprite = null;
        // headIconId is kept so that SetRightIcon, called once the icon has been drawn, looks up
        // the sprite for this same id.
        headIconId= roleAttribute.GetHeadIconId();
       sprite = PictureDrawManager.Instance.GetSprite(roleAttribute.GetHeadIconId());
        if (sprite == null)
        {
            PictureDrawManager.Instance.AddDraw(new PictureId(roleAttribute.GetHeadIconId()), roleAttribute, SetRightIcon);
        }
        else
        {
            zenretecImage.sprite = sprite;
        }
        if (isSystem)
        {
            system.isOn = true;
            system.gameObject.SetActive(true);
            zenretec.gameObject.SetActive(false);
        }
        else
        {
            zenretec.isOn = true;
            system.gameObject.SetActive(false);
            zenretec.gameObject.SetActive(true);
        }
        head.anchoredPosition = new Vector2(positionX, head.anchoredPosition.y);
        head.localScale = scale;
    }
    private void SetRightIcon()
    {

        zenretecImage.sprite =PictureDrawManager.Instance.GetSprite(headIconId);
    }

}
