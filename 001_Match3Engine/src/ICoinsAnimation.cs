/*
 * Coin animation for a finished Match3 level. It is initialized with the finish data, draws flying
 * coins and a piggy bank transfer, and computes a percentage of an amount.
 */
using System.Collections.Generic;
using UnityEngine;
using UI.Window;

public interface ICoinsAnimation : IEventHandler
{
    void Init(Match3Engine.LevelFinishData levelFinishData);
    void OnCoinsInit(GameObject item, List<EntityForDraw> ComponentsFroFly);
    void OnDrawView(GameObject go);
    int GetPercentValue(int amount);
    void OnPiggyBankDraw(int multipler, int balance, Vector3 startPos, Vector3 endPos);
    bool IsActive();
}
