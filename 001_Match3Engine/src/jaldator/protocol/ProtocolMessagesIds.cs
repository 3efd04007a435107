/*
 * Declares a protobuf-net contract for a message with one required integer messageId, and
 * ProtocolMessagesIdsEnum, the service ids ClientSocket writes into and reads from its packet
 * headers. The extension object keeps fields this contract does not declare, so they survive a
 * read and rewrite. Most ids come in pairs where the response is the request plus one;
 * RECONNECT_TO_MAIN_SERVER and SESSION_EXPIRED_RESPONSE stand alone.
 */
using System;
using ProtoBuf;
namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtocolMessagesIds")]
  public class ProtocolMessagesIds : global::ProtoBuf.IExtensible
  {
    public ProtocolMessagesIds() {}
    
    private int _messageId;
    /// <summary>
    /// Field number 1 in two's-complement varint form; IsRequired makes protobuf-net write it even
    /// when it is 0, and a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"messageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int messageId
    {
      get { return _messageId; }
      set { _messageId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible member; the helper creates the extension object only when
    /// createIfMissing is true and keeps it in the field passed by ref.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      /// <summary>
      /// Ids travel as a 2-byte field in ClientSocket's header, so each must fit in 16 bits; the
      /// largest is 81. ClientSocket casts received ids to this enum unchecked, so an unlisted
      /// number still passes through and logs as a plain number.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"ProtocolMessagesIdsEnum")]
      public enum ProtocolMessagesIdsEnum
      {
            
        /// <summary>
        /// Numbering starts at 1; the serviceId 0 used by ClientSocket's CONNECTED and
        /// CONNECT_FAILED events matches no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"GET_GAME_SERVER_INFO_REQUEST")]
        GET_GAME_SERVER_INFO_REQUEST = 1,
              
        [global::ProtoBuf.ProtoEnum(Name=@"GET_GAME_SERVER_INFO_RESPONSE")]
        GET_GAME_SERVER_INFO_RESPONSE = 2,
              
        /// <summary>
        /// Has no paired response; the next pair starts at 4.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"RECONNECT_TO_MAIN_SERVER")]
        RECONNECT_TO_MAIN_SERVER = 3,
              
        [global::ProtoBuf.ProtoEnum(Name=@"CREATE_ACCOUNT_REQUEST")]
        CREATE_ACCOUNT_REQUEST = 4,
              
        [global::ProtoBuf.ProtoEnum(Name=@"CREATE_ACCOUNT_RESPONSE")]
        CREATE_ACCOUNT_RESPONSE = 5,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_REQUEST")]
        LOGIN_REQUEST = 6,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_RESPONSE")]
        LOGIN_RESPONSE = 7,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGOUT_REQUEST")]
        LOGOUT_REQUEST = 8,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGOUT_RESPONSE")]
        LOGOUT_RESPONSE = 9,
              
        /// <summary>
        /// ClientSocket.onMessage handles this id by calling the session-expired handler instead of
        /// queuing the current request's action.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"SESSION_EXPIRED_RESPONSE")]
        SESSION_EXPIRED_RESPONSE = 10,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_CONNECT_REQUEST")]
        USER_SN_CONNECT_REQUEST = 11,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_CONNECT_RESPONSE")]
        USER_SN_CONNECT_RESPONSE = 12,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_DISCONNECT_REQUEST")]
        USER_SN_DISCONNECT_REQUEST = 13,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_DISCONNECT_RESPONSE")]
        USER_SN_DISCONNECT_RESPONSE = 14,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_ACTIVE_REQUEST")]
        USER_ACTIVE_REQUEST = 15,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_ACTIVE_RESPONSE")]
        USER_ACTIVE_RESPONSE = 16,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_END_REQUEST")]
        LEVEL_END_REQUEST = 17,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_END_RESPONSE")]
        LEVEL_END_RESPONSE = 18,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_PURCHASED_REQUEST")]
        ITEM_PURCHASED_REQUEST = 19,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_PURCHASED_RESPONSE")]
        ITEM_PURCHASED_RESPONSE = 20,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_USED_REQUEST")]
        ITEM_USED_REQUEST = 21,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_USED_RESPONSE")]
        ITEM_USED_RESPONSE = 22,
              
        /// <summary>
        /// Ids 23 through 29 are unassigned. From here on every request id is even and its response
        /// is the next odd number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"KEEP_ALIVE_REQUEST")]
        KEEP_ALIVE_REQUEST = 30,
              
        [global::ProtoBuf.ProtoEnum(Name=@"KEEP_ALIVE_RESPONSE")]
        KEEP_ALIVE_RESPONSE = 31,
              
        /// <summary>
        /// Ids 32 through 49 are unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"SET_USER_PN_TOKEN_REQUEST")]
        SET_USER_PN_TOKEN_REQUEST = 50,
              
        [global::ProtoBuf.ProtoEnum(Name=@"SET_USER_PN_TOKEN_RESPONSE")]
        SET_USER_PN_TOKEN_RESPONSE = 51,
              
        /// <summary>
        /// Ids 52 through 59 are unassigned; from here the pairs run with no gaps up to 81.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_USER_INFO_REQUEST")]
        UPDATE_USER_INFO_REQUEST = 60,
              
        [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_USER_INFO_RESPONSE")]
        UPDATE_USER_INFO_RESPONSE = 61,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_BONUS_REQUEST")]
        INSERT_USER_BONUS_REQUEST = 62,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_BONUS_RESPONSE")]
        INSERT_USER_BONUS_RESPONSE = 63,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_CHEAT_REQUEST")]
        INSERT_USER_CHEAT_REQUEST = 64,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_CHEAT_RESPONSE")]
        INSERT_USER_CHEAT_RESPONSE = 65,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_QUEST_COMPLETED_REQUEST")]
        ON_QUEST_COMPLETED_REQUEST = 66,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_QUEST_COMPLETED_RESPONSE")]
        ON_QUEST_COMPLETED_RESPONSE = 67,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILD_SPEED_UP_REQUEST")]
        ON_BUILD_SPEED_UP_REQUEST = 68,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILD_SPEED_UP_RESPONSE")]
        ON_BUILD_SPEED_UP_RESPONSE = 69,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_RATE_APP_REQUEST")]
        ON_USER_RATE_APP_REQUEST = 70,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_RATE_APP_RESPONSE")]
        ON_USER_RATE_APP_RESPONSE = 71,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_INVITE_FRIENDS_REQUEST")]
        ON_USER_INVITE_FRIENDS_REQUEST = 72,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_INVITE_FRIENDS_RESPONSE")]
        ON_USER_INVITE_FRIENDS_RESPONSE = 73,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_ACTION_REQUEST")]
        ON_USER_LIVES_ACTION_REQUEST = 74,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_ACTION_RESPONSE")]
        ON_USER_LIVES_ACTION_RESPONSE = 75,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_REACTION_REQUEST")]
        ON_USER_LIVES_REACTION_REQUEST = 76,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_REACTION_RESPONSE")]
        ON_USER_LIVES_REACTION_RESPONSE = 77,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILDING_CUSTOMIZED_REQUEST")]
        ON_BUILDING_CUSTOMIZED_REQUEST = 78,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILDING_CUSTOMIZED_RESPONSE")]
        ON_BUILDING_CUSTOMIZED_RESPONSE = 79,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_PN_REACTION_REQUEST")]
        ON_PN_REACTION_REQUEST = 80,
              
        /// <summary>
        /// Highest id defined, closing the run of pairs that starts at 60.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ON_PN_REACTION_RESPONSE")]
        ON_PN_REACTION_RESPONSE = 81
      }
  
    }
    
}
