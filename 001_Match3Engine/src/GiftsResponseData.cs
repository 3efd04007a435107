using System;
using UnityEngine;

[Serializable]
public class GiftsResponseData
{
    public int user; // ид фейсбука
    public string name; // имя нормальное
    public string fbid; // ид фейсбука текстом
    public int aid; // наше ид
    public string message; // сообщение
    public int typeId; // ид типа подарка
    public int amount; // сколько
    /// <summary>
    /// Tells a request apart from a gift in a combined list such as the one All returns.
    /// </summary>
    public bool isReq; // является request'ом
    public long date; // дата отправки
}
