using System;
using ProtoBuf;
namespace jaldator.protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ProtocolMessagesIds")]
  public class ProtocolMessagesIds : global::ProtoBuf.IExtensible
  {
    public ProtocolMessagesIds() {}
    
    private int _messageId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"messageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int messageId
    {
      get { return _messageId; }
      set { _messageId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

      [global::ProtoBuf.ProtoContract(Name=@"ProtocolMessagesIdsEnum")]
      public enum ProtocolMessagesIdsEnum
      {
            
        [global::ProtoBuf.ProtoEnum(Name=@"GET_GAME_SERVER_INFO_REQUEST", Value=1)]
        GET_GAME_SERVER_INFO_REQUEST = 1,
              
        [global::ProtoBuf.ProtoEnum(Name=@"GET_GAME_SERVER_INFO_RESPONSE", Value=2)]
        GET_GAME_SERVER_INFO_RESPONSE = 2,
              
        [global::ProtoBuf.ProtoEnum(Name=@"RECONNECT_TO_MAIN_SERVER", Value=3)]
        RECONNECT_TO_MAIN_SERVER = 3,
              
        [global::ProtoBuf.ProtoEnum(Name=@"CREATE_ACCOUNT_REQUEST", Value=4)]
        CREATE_ACCOUNT_REQUEST = 4,
              
        [global::ProtoBuf.ProtoEnum(Name=@"CREATE_ACCOUNT_RESPONSE", Value=5)]
        CREATE_ACCOUNT_RESPONSE = 5,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_REQUEST", Value=6)]
        LOGIN_REQUEST = 6,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_RESPONSE", Value=7)]
        LOGIN_RESPONSE = 7,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGOUT_REQUEST", Value=8)]
        LOGOUT_REQUEST = 8,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LOGOUT_RESPONSE", Value=9)]
        LOGOUT_RESPONSE = 9,
              
        [global::ProtoBuf.ProtoEnum(Name=@"SESSION_EXPIRED_RESPONSE", Value=10)]
        SESSION_EXPIRED_RESPONSE = 10,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_CONNECT_REQUEST", Value=11)]
        USER_SN_CONNECT_REQUEST = 11,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_CONNECT_RESPONSE", Value=12)]
        USER_SN_CONNECT_RESPONSE = 12,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_DISCONNECT_REQUEST", Value=13)]
        USER_SN_DISCONNECT_REQUEST = 13,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_SN_DISCONNECT_RESPONSE", Value=14)]
        USER_SN_DISCONNECT_RESPONSE = 14,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_ACTIVE_REQUEST", Value=15)]
        USER_ACTIVE_REQUEST = 15,
              
        [global::ProtoBuf.ProtoEnum(Name=@"USER_ACTIVE_RESPONSE", Value=16)]
        USER_ACTIVE_RESPONSE = 16,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_END_REQUEST", Value=17)]
        LEVEL_END_REQUEST = 17,
              
        [global::ProtoBuf.ProtoEnum(Name=@"LEVEL_END_RESPONSE", Value=18)]
        LEVEL_END_RESPONSE = 18,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_PURCHASED_REQUEST", Value=19)]
        ITEM_PURCHASED_REQUEST = 19,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_PURCHASED_RESPONSE", Value=20)]
        ITEM_PURCHASED_RESPONSE = 20,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_USED_REQUEST", Value=21)]
        ITEM_USED_REQUEST = 21,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ITEM_USED_RESPONSE", Value=22)]
        ITEM_USED_RESPONSE = 22,
              
        [global::ProtoBuf.ProtoEnum(Name=@"KEEP_ALIVE_REQUEST", Value=30)]
        KEEP_ALIVE_REQUEST = 30,
              
        [global::ProtoBuf.ProtoEnum(Name=@"KEEP_ALIVE_RESPONSE", Value=31)]
        KEEP_ALIVE_RESPONSE = 31,
              
        [global::ProtoBuf.ProtoEnum(Name=@"SET_USER_PN_TOKEN_REQUEST", Value=50)]
        SET_USER_PN_TOKEN_REQUEST = 50,
              
        [global::ProtoBuf.ProtoEnum(Name=@"SET_USER_PN_TOKEN_RESPONSE", Value=51)]
        SET_USER_PN_TOKEN_RESPONSE = 51,
              
        [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_USER_INFO_REQUEST", Value=60)]
        UPDATE_USER_INFO_REQUEST = 60,
              
        [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_USER_INFO_RESPONSE", Value=61)]
        UPDATE_USER_INFO_RESPONSE = 61,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_BONUS_REQUEST", Value=62)]
        INSERT_USER_BONUS_REQUEST = 62,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_BONUS_RESPONSE", Value=63)]
        INSERT_USER_BONUS_RESPONSE = 63,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_CHEAT_REQUEST", Value=64)]
        INSERT_USER_CHEAT_REQUEST = 64,
              
        [global::ProtoBuf.ProtoEnum(Name=@"INSERT_USER_CHEAT_RESPONSE", Value=65)]
        INSERT_USER_CHEAT_RESPONSE = 65,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_QUEST_COMPLETED_REQUEST", Value=66)]
        ON_QUEST_COMPLETED_REQUEST = 66,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_QUEST_COMPLETED_RESPONSE", Value=67)]
        ON_QUEST_COMPLETED_RESPONSE = 67,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILD_SPEED_UP_REQUEST", Value=68)]
        ON_BUILD_SPEED_UP_REQUEST = 68,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILD_SPEED_UP_RESPONSE", Value=69)]
        ON_BUILD_SPEED_UP_RESPONSE = 69,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_RATE_APP_REQUEST", Value=70)]
        ON_USER_RATE_APP_REQUEST = 70,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_RATE_APP_RESPONSE", Value=71)]
        ON_USER_RATE_APP_RESPONSE = 71,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_INVITE_FRIENDS_REQUEST", Value=72)]
        ON_USER_INVITE_FRIENDS_REQUEST = 72,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_INVITE_FRIENDS_RESPONSE", Value=73)]
        ON_USER_INVITE_FRIENDS_RESPONSE = 73,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_ACTION_REQUEST", Value=74)]
        ON_USER_LIVES_ACTION_REQUEST = 74,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_ACTION_RESPONSE", Value=75)]
        ON_USER_LIVES_ACTION_RESPONSE = 75,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_REACTION_REQUEST", Value=76)]
        ON_USER_LIVES_REACTION_REQUEST = 76,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_USER_LIVES_REACTION_RESPONSE", Value=77)]
        ON_USER_LIVES_REACTION_RESPONSE = 77,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILDING_CUSTOMIZED_REQUEST", Value=78)]
        ON_BUILDING_CUSTOMIZED_REQUEST = 78,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_BUILDING_CUSTOMIZED_RESPONSE", Value=79)]
        ON_BUILDING_CUSTOMIZED_RESPONSE = 79,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_PN_REACTION_REQUEST", Value=80)]
        ON_PN_REACTION_REQUEST = 80,
              
        [global::ProtoBuf.ProtoEnum(Name=@"ON_PN_REACTION_RESPONSE", Value=81)]
        ON_PN_REACTION_RESPONSE = 81
      }
  
    }
    
}
