/*
 * Exposes Fb and Aid values and receives a Sprite through OnGetFbAvatar.
 */
using UnityEngine;

namespace Teams
{
    public interface IUIAvatarHandler
    {
        string Fb { get; }

        int Aid { get; }

        void OnGetFbAvatar(Sprite avatar);
    }
}
