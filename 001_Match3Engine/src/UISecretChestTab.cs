/*
 * Tab of roulette elements. UpdateTab looks up each element's roulette by that element's id and
 * passes the tab's shared text keys; GetElementById returns the first matching element, or null.
 */
using System;
using System.Linq;
using UnityEngine;

public class UISecretChestTab : MonoBehaviour
{
    [SerializeField] private UISecretChestElement[] _elements;

    [SerializeField] private string _availKey;
    [SerializeField] private string _playKey;
    [SerializeField] private string _getKey;

    public void UpdateTab()
    {
        for (int i = 0; i < _elements.Length; i++)
        {
            Roulette roulette =
                MonoSingleton<GameController>.Instance.Roulette.GetRouletteById(_elements[i].GetRouletteId());
            _elements[i].SetData(roulette, _playKey, _getKey, _availKey);
        }
    }

    public UISecretChestElement GetElementById(string id)
    {
        // id must not be null, since Equals is called on it.
        return _elements.FirstOrDefault(x => id.Equals(x.GetRouletteId()));
    }
}
