/*
 * Plain data bundle for an invitation: type, amount, balance, lives and depositor status.
 */
using UnityEngine;

public class InviteParams
{
    public InvitationType type;

    public int amount;

    public BalanceParams balanceParams;

    public int lives;

    public bool isDepositor;
}
