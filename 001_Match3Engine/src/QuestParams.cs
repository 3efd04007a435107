/*
 * Plain data bundle for a quest action: identifiers, amounts spent per currency, an optional skin,
 * whether a location unlocked, and balance.
 */
using UnityEngine;

public class QuestParams
{
    public string questId;

    public string questType;

    public string actionId;

    public int coinsSpent;

    public int friendiesSpent;

    public int currencysSpent;

    public int keysSpent;

    public string skinId;

    public bool locationUnlocked;

    public BalanceParams balance;
}
