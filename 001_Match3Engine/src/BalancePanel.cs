/*
 * Builds one editing row per LevelDataSO field marked with M3CreatorBalanceFieldAttribute,
 * labelling each row with the field name. It can then read the rows back as name-to-text pairs, or
 * fill them from a LevelDataSO. Start must run before GetBalance or SetBalance, because both use
 * the rows it creates.
 */
using M3Creator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class BalancePanel : MonoBehaviour
{
    [SerializeField]
    private RectTransform _root;
    [SerializeField]
    private GameObject _originPrefab;
    private GameObject[] _balances;

    // Start is called before the first frame update
    void Start()
    {
        FieldInfo[] arrField = typeof(LevelDataSO).GetFields().Where(x => Attribute.GetCustomAttribute(x, typeof(M3CreatorBalanceFieldAttribute)) != null)
                     .ToArray();
        // Rows are kept in the order GetFields returned the fields, so index i links a row to a
        // field.
        _balances = new GameObject[arrField.Length];
        for (int i = 0; i < arrField.Length; i++)
        {
            GameObject temp = Instantiate(_originPrefab, _root);
            temp.GetComponentInChildren<Text>().text = arrField[i].Name;
            _balances[i] = temp;
        }
    }
    
    public Dictionary<string,string> GetBalance()
    {
        Dictionary<string, string> balanceValues = new Dictionary<string, string>();
        for (int i = 0; i < _balances.Length; i++)
        {
            // The label text set in Start is the field name, so each key is a field name and each
            // value is the raw input text.
            balanceValues.Add(_balances[i].GetComponentInChildren<Text>().text, _balances[i].GetComponentInChildren<InputField>().text);
        }
        return balanceValues;
    }

    public void SetBalance(LevelDataSO ld)
    {
        FieldInfo[] arrField = ld.GetType().GetFields().Where(x => Attribute.GetCustomAttribute(x, typeof(M3CreatorBalanceFieldAttribute)) != null)
                     .ToArray();
        for (int i = 0; i < arrField.Length; i++)
        {
            // Index i pairs each field with the row Start made for it; a null field value would
            // make ToString throw.
            _balances[i].GetComponentInChildren<InputField>().text=arrField[i].GetValue(ld).ToString();
        }
    }
}
