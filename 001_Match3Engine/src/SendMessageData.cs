/*
 * Send request body that also carries a text message.
 */
using UnityEngine;
using System;

[Serializable]
public class SendMessageData : SendRequestData
{
    public string message;
}
