/*
 * Every frame while hips is set, keeps this object's local x and z equal to hips' local x and z
 * and holds local y at offset.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{

    [SerializeField]
    private GameObject hips;

    [SerializeField]
    private float offset;

    void Update()
    {
        if (hips != null)
        {
            gameObject.transform.localPosition = new Vector3(hips.transform.localPosition.x,
                offset, hips.transform.localPosition.z);
        }
    }
}
