/*
 * Base MonoBehaviour for extra UI pieces shown during a tutorial step. A template instance clones
 * itself under a root with CreateItem, and the clone removes its own GameObject with DestroyItem.
 * The RectTransform is looked up on first use and then cached.
 */
using UnityEngine;

namespace Match3Engine.FUE
{
    public abstract class AdditionalItem : MonoBehaviour
    {
        public string key;
        private RectTransform rectTransform;

        public RectTransform RectTransform
        {
            get
            {
                // Unity's overloaded bool test treats a destroyed component as missing, so the
                // lookup runs again in that case.
                if (!rectTransform)
                {
                    rectTransform = GetComponent<RectTransform>();
                }

                return rectTransform;
            }
        }

        public virtual AdditionalItem CreateItem(Transform root)
        {
            Transform instance = root.InstantiateClone(transform, root, Sibling.SetAsLastSibling);
            // GetComponent<AdditionalItem> also matches derived types, so the clone comes back as
            // the template's concrete subtype.
            AdditionalItem component = instance.GetComponent<AdditionalItem>();
            return component;
        }

        public virtual void DestroyItem()
        {
            Destroy(gameObject);
        }
    }
}
