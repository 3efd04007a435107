/*
 * Destroys its own GameObject a serialized number of seconds after Start.
 */
using UnityEngine;

public class DestroyDelay : MonoBehaviour {

    [SerializeField] private float delay = 3.0f;

    void Start()
    {
        Destroy(gameObject, delay);
    }
}
