/*
 * Plain data bundle for a lives request, with balance, selection and friend count.
 */
using UnityEngine;

public class LivesRequestParams
{
    public BalanceParams balance;

    public bool isDepositor;

    public int livesBalance;

    public int selected;

    public int friends;
}
