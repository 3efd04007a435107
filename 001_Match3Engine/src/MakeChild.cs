/*
 * For every SpriteRenderer on this object or its children, makes a copy of obj, parents it under
 * that renderer, places it at local pos and gives it obj's name.
 */
using UnityEngine;

public class MakeChild : MonoBehaviour {

    public GameObject obj;
    public Vector3 pos;

    public SpriteRenderer[] objs;

    [ContextMenu("S")]
    void SetChild()
    {
        objs = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < objs.Length; i++)
        {
            if (obj != null)
            {
                GameObject moon = (GameObject)Instantiate(obj, gameObject.transform);
                moon.transform.parent = objs[i].transform;
                // The copy is first created under this transform, then reparented. Setting
                // localPosition after reparenting makes pos relative to the renderer.
                moon.transform.localPosition = pos;
                moon.name = obj.name;
            }
            
        }
    }
}
