using System;
using System.Collections.Generic;
using CharacterSpace;

namespace Avatar3D
{
    /// <summary>
    /// Builds the players' avatars from their role attributes, which it fetches from the web API
    /// once per user and keeps.
    /// </summary>
    public partial class BuildAvatar : Singleton<BuildAvatar>
    {
        private readonly Dictionary<int, RoleAttribute> attributes = new Dictionary<int, RoleAttribute>();
        private readonly Dictionary<int, Action<RoleAttribute>> waiting = new Dictionary<int, Action<RoleAttribute>>();

        /// <summary>
        /// Calls back with the user's role attribute: at once when it is kept, else when the web
        /// API answers (null when it has none). Requests for a user already being fetched wait for
        /// the same answer.
        /// </summary>
        public void GetUserAttribute(int userId, Action<RoleAttribute> callback)
        {
            RoleAttribute attribute;
            if (attributes.TryGetValue(userId, out attribute))
            {
                if (callback != null)
                {
                    callback(attribute);
                }
                return;
            }

            Action<RoleAttribute> callbacks;
            if (waiting.TryGetValue(userId, out callbacks))
            {
                waiting[userId] = callbacks + callback;
                return;
            }
            waiting[userId] = callback;

            PhpManager.main.GetZenretecRoleAttribute(userId, (txt) =>
            {
                // The reply is a JSON list of role attributes; the first entry is the user's.
                RoleAttribute result = null;
                List<RoleAttribute> list = Json.DeserializeJson<List<RoleAttribute>>(txt);
                if (list != null && list.Count > 0)
                {
                    result = list[0];
                    attributes[userId] = result;
                }

                Action<RoleAttribute> done;
                waiting.TryGetValue(userId, out done);
                waiting.Remove(userId);
                if (done != null)
                {
                    done(result);
                }
            });
        }
    }
}
