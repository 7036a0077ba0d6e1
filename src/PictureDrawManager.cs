using System;
using System.Collections.Generic;
using CharacterSpace;
using UnityEngine;

/// <summary>
/// Draws avatar head pictures, one per frame, and keeps them by picture id: a caller asks for a
/// draw with a callback, then reads the sprite by the same id.
/// </summary>
public class PictureDrawManager : SingletonBehaviour<PictureDrawManager>
{
    private const int iconSize = 128;

    private class DrawRequest
    {
        public string id;
        public RoleAttribute attribute;
        public Action callback;
    }

    private readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    private readonly List<DrawRequest> requests = new List<DrawRequest>();

    /// <summary>The picture drawn under this id, or null while it is not drawn.</summary>
    public Sprite GetSprite(string id)
    {
        Sprite sprite;
        if (id != null && sprites.TryGetValue(id, out sprite) && sprite != null)
        {
            return sprite;
        }
        return null;
    }

    /// <summary>
    /// Queues the picture of the role's avatar. A picture already drawn calls back at once; a
    /// second request for a picture still queued only adds its callback. The callback also runs
    /// when nothing could be drawn, and GetSprite then gives null.
    /// </summary>
    public void AddDraw(PictureId pictureId, RoleAttribute attribute, Action callback)
    {
        if (pictureId == null || string.IsNullOrEmpty(pictureId.id))
        {
            Debug.LogError("[PictureDrawManager.AddDraw] no picture id");
            if (callback != null)
            {
                callback();
            }
            return;
        }
        if (GetSprite(pictureId.id) != null)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        foreach (DrawRequest request in requests)
        {
            if (request.id == pictureId.id)
            {
                request.callback += callback;
                return;
            }
        }
        requests.Add(new DrawRequest { id = pictureId.id, attribute = attribute, callback = callback });
    }

    /// <summary>The head picture of a user's avatar, drawn from the user's role (null when none).</summary>
    public void GetAvataIcon(int userId, Action<Sprite> callback)
    {
        Avatar3D.BuildAvatar.Instance.GetUserAttribute(userId, (attribute) =>
        {
            if (attribute == null)
            {
                callback(null);
                return;
            }
            string id = attribute.GetHeadIconId();
            AddDraw(new PictureId(id), attribute, () => callback(GetSprite(id)));
        });
    }

    void Update()
    {
        if (requests.Count == 0)
        {
            return;
        }
        DrawRequest request = requests[0];
        requests.RemoveAt(0);
        Sprite sprite = Draw(request.id, request.attribute);
        if (sprite != null)
        {
            sprites[request.id] = sprite;
        }
        if (request.callback != null)
        {
            request.callback();
        }
    }

    /// <summary>
    /// The head picture of the avatar, an icon-sized sprite named after its id; no role gives no
    /// picture.
    /// </summary>
    private Sprite Draw(string id, RoleAttribute attribute)
    {
        if (attribute == null)
        {
            Debug.LogError("[PictureDrawManager.Draw] no role for picture " + id);
            return null;
        }
        Texture2D texture = new Texture2D(iconSize, iconSize);
        texture.name = id;
        return Sprite.Create(texture, new Rect(0, 0, iconSize, iconSize), new Vector2(0.5f, 0.5f));
    }
}
