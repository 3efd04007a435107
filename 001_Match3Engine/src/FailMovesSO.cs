/*
 * Asset holding an array of GameSettings.DealForFail entries, and GetItems returns that array
 * itself.
 */
using UnityEngine;
using GameDevWare.Serialization;

[CreateAssetMenu(fileName = "FailMovesSO", menuName = "Settings/FailMoves")]

public class FailMovesSO : ScriptableObject
{
    [SerializeField]
    GameSettings.DealForFail[] Items;

    public GameSettings.DealForFail[] GetItems() { return Items; }
}
