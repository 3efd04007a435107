/*
 * Marks a level's balance field (moves, coins, complexity) that the editor's balance panel lists.
 */
using System;

namespace M3Creator
{
    [AttributeUsage(AttributeTargets.Field)]
    public class M3CreatorBalanceFieldAttribute : Attribute
    {
    }
}
