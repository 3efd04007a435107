/*
 * Plain serializable request and response types for connecting friends. Field attributes map each
 * field to its wire key, and the response can print itself as text.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;
using System;
using System.Linq;

namespace Assets.Scripts.Network.DTOs
{
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<ConnectFriendByIdRequest>))]
    public class ConnectFriendByIdRequest
    {
        /// <summary>
        /// Sent under the key friend_id rather than the field's own name.
        /// </summary>
        [ExtendedDataMember(Name = "friend_id")]
        public int friendsId;
    }

    [TypeSerializer(typeof(ExtendedSaveItemSerializer<ConnectFriendResponse>))]
    public class ConnectFriendResponse
    {
        [ExtendedDataMember(Name = "newIds")]
        public List<int> newIds;

        [ExtendedDataMember(Name = "list")]
        public List<FriendInfo> friends;

        [Serializable]
        public class FriendInfo
        {
            public int id;
            public string fbid;
            public string name;
            public string aid;
            public string tid;
            public string ts;
            public int rating;
        }

        /// <summary>
        /// Expects both lists to be non-null. Example: newIds [3, 5] and one friend with id 7 and
        /// name Ann give "new ids:[3 5]; all ids: [{id:7, name: Ann}]". The doubled braces print as
        /// literal braces.
        /// </summary>
        public override string ToString()
        {
            return string.Format("new ids:[{0}]; all ids: [{1}]"
                , string.Join(" ", newIds.Select(x => x.ToString()).ToArray())
                , string.Join(";", friends.Select(x => string.Format("{{id:{0}, name: {1}}}", x.id, x.name)).ToArray())
            );
        }
    }


}
