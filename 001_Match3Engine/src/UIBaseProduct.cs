/*
 * Base UI element for a product, holding an endpoint id, a text field, a canvas group and a
 * serialized reward exposed through an overridable Origin property.
 */
using System;
using Products;
using TMPro;
using UnityEngine;

public abstract class UIBaseProduct : MonoBehaviour
{
    //В JSON Сервера именно String поэтому String
    public string endPointId;
    public TMP_Text text;
    [SerializeField]
    protected BaseReward origin;

    public CanvasGroup canvasGroup;
    
    public virtual BaseReward Origin 
    {
        get
        {
            return origin;
        }
        set
        {
            origin = value;
        }
    }
}
