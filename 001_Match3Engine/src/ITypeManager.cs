/*
 * Tracks the current match-3 type and returns the IMatch3Manager for the current type or for any
 * given type.
 */
using Match3Engine;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public interface ITypeManager : IBaseManager
{
    IMatch3Manager GetCurrentMatch3Type();
    void SetCurrentMatch3Type(Match3Type match3Type);
    IMatch3Manager GetMatch3TypeByType(Match3Type match3Type);
    Match3Type GetMatch3Type();
}
