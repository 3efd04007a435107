/*
 * Editor-side Game Center identity type. The constructor parses a semicolon-separated identity
 * string, and both generate methods report "Platform is not supported" to the named GameObject
 * through SendMessage.
 */
using UnityEngine;

namespace GCIdentityPlugin
{
    public class GCIdentity
    {
        public readonly string methodType;
        public readonly string playerId;
        public readonly string publicKey;
        public readonly string signature;
        public readonly string salt;
        public readonly ulong timestamp;

        public GCIdentity(string identityString)
        {
            // Fields are read by position: method type, player id, public key, signature, salt and
            // timestamp. Fewer than six fields throws IndexOutOfRangeException, and a non-numeric
            // timestamp throws FormatException.
            var identityArr = identityString.Split(';');

            methodType = identityArr[0];
            playerId = identityArr[1];
            publicKey = identityArr[2];
            signature = identityArr[3];
            salt = identityArr[4];
            timestamp = ulong.Parse(identityArr[5]);
        }

        public static void GenerateIdentity(string gameObjectName)
        {
            GameObject.Find(gameObjectName).SendMessage("OnIdentityError", "Platform is not supported"); 
        }

        public static void GenerateIdentityDeprecated(string gameObjectName)
        {
            GameObject.Find(gameObjectName).SendMessage("OnIdentityError", "Platform is not supported");
        }
    }
}
