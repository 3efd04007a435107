/*
 * Editor context-menu tools that arrange a GameObject's descendants: Step moves them in growing
 * offsets along x, y and z, the reset commands zero positions, ReverseObject reorders siblings,
 * and ResetSortLayer zeroes sprite sorting order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZStep : MonoBehaviour
{
    public float xStep;
    public float yStep;
    public float zStep = 0.015f;
    public bool onlyZ = false;

    /// <summary>
    /// Refilled by each command, it holds this object's own transform at index 0, which the loops
    /// skip by starting at 1.
    /// </summary>
    private Transform[] stepsObj;

    [ContextMenu("ResetSortLayer")]
    void ResetSortLayer()
    {
        // This includes a SpriteRenderer on this object itself, not only those on its children.
        SpriteRenderer[] ren = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sprrender in ren)
        {
            sprrender.sortingOrder = 0;
        }
    }

    [ContextMenu("Fill Steps")]
    public void Step()
    {
        if (onlyZ)
        {
            float z1 = 0;

            stepsObj = gameObject.GetComponentsInChildren<Transform>();

            // Offsets add to current positions, so the n-th descendant moves by (n-1)*zStep; with
            // zStep 0.015 the third moves by 0.03, and running the command again adds the offsets
            // once more.
            for (int i = 1; i <= stepsObj.Length - 1; i++)
            {
                stepsObj[i].localPosition = new Vector3(stepsObj[i].localPosition.x, stepsObj[i].localPosition.y, stepsObj[i].localPosition.z + z1);
                z1 += zStep;
            }
        }
        else
        {
            float z1 = 0;
            float y1 = 0;
            float x1 = 0;

            stepsObj = gameObject.GetComponentsInChildren<Transform>();

            // Same order as above, now also stepping x and y, and active descendants at every
            // depth count, not only direct children.
            for (int i = 1; i <= stepsObj.Length - 1; i++)
            {
                stepsObj[i].localPosition = new Vector3(stepsObj[i].localPosition.x + x1, stepsObj[i].localPosition.y + y1, stepsObj[i].localPosition.z + z1);
                z1 += zStep;
                y1 += yStep;
                x1 += xStep;
            }
        }
    }
    [ContextMenu("Reset Pozition")]
    public void ResetPozition()
    {
        stepsObj = gameObject.GetComponentsInChildren<Transform>();

        for (int i = 1; i <= stepsObj.Length - 1; i++)
        {
            stepsObj[i].localPosition = new Vector3(0, 0, 0);
        }
    }

    [ContextMenu("Reset Z Pozition")]
    public void ResetZpozition()
    {
        stepsObj = gameObject.GetComponentsInChildren<Transform>();

        for (int i = 1; i < stepsObj.Length; i++)
        {
            stepsObj[i].localPosition = new Vector3(stepsObj[i].localPosition.x, stepsObj[i].localPosition.y, 0);
        }

    }


    [ContextMenu("ReverseObject")]
    void ReverseObject()
    {
        Transform[] objtrasform = GetComponentsInChildren<Transform>();
        int iii = 1;

        // Walks back from the last entry to index 1, giving each transform sibling index 1, 2, 3
        // in turn.
        for (int i = objtrasform.Length - 1; i > 0; i--)
        {
            objtrasform[i].SetSiblingIndex(iii);
            iii++;

        }

    }


}
