/*
 * The game's own avatars, which a player picks in place of a social network picture. A leaderboard
 * entry names its avatar by key; a key that is not listed gives no sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProfileSettings : ScriptableObject
{
    [Serializable]
    public class Avatar
    {
        public int key;
        public Sprite sprite;
    }

    [SerializeField]
    private List<Avatar> _avatars = new List<Avatar>();

    public List<Avatar> Avatars
    {
        get { return _avatars; }
    }

    public Sprite GetSpriteByAvatarKey(int key)
    {
        Avatar avatar = _avatars.Find(x => x.key == key);
        return avatar == null ? null : avatar.sprite;
    }
}
