/*
 * Base for skin components that switch child objects: Start caches every direct child, and SetSkin
 * shows or hides all of them; subclasses replace SetSkin and use the tween and childCount fields.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingSkinChildItem : BuildingSkinComponent
{
    protected int childCount;
    protected bool _value;
    public GameObject[] childs;
    public Tweener tween;

    protected virtual void Start()
    {
        childCount = transform.childCount;
        childs = new GameObject[childCount];
        for (int i = 0; i < childCount; i++)
        {
            childs[i] = transform.GetChild(i).gameObject;
        }
    }

    public override void SetSkin(bool value)
    {
        for (int i = 0; i < childCount; i++)
        {
            childs[i].SetActive(value);
        }
    }

    public override void OnComplete()
    {

    }
}
