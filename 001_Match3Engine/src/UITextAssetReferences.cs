/*
 * Subclass of UIAssetReferences that adds no behavior and gives text references their own
 * component type.
 */
using UnityEngine;

public class UITextAssetReferences : UIAssetReferences {

}
