/*
 * Activates its GameObject only while the bool passed to Invert is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvertedToggleCheckmark : MonoBehaviour {
    public void Invert( bool toggle ) {
        gameObject.SetActive( !toggle );
    }
}
