/*
 * On Start, hides the referenced object unless the asset bundle variant is GraphicsHD, and shows
 * it otherwise; a null reference does nothing.
 */
using UnityEngine;

public class SDObjectDisabler : MonoBehaviour
{
    [SerializeField]
    private GameObject gameObject;

    void Start()
    {
        if(gameObject != null && AppUtils.GetAssetBundleVariant() != AssetBundlesVariant.GraphicsHD)
        {
            gameObject.SetActive(false);
        }
        else if (gameObject != null)
        {
            gameObject.SetActive(true);
        }
    }
}
