/*
 * Holds the level and balance before and after a sync, plus depositor, server and popup flags.
 */
using UnityEngine;

public class SyncResultParams
{
    public int levelOld;
    public BalanceParams balanceOld;
    public int levelNew;
    public BalanceParams balanceNew;
    public bool isDepositor;
    public bool isServer;
    public bool isPopup;
}
