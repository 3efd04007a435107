/*
 * Invokes a serialized event from Update at most once per set interval.
 */
using UnityEngine;
using UnityEngine.Events;

public class BuildingUpdater : MonoBehaviour
{
    [SerializeField] private float _duration;
    [SerializeField] private UnityEvent _event;
    private float _lastUpdateTime = 0;

    void Update()
    {
        if (_event != null)
            if (_lastUpdateTime < Time.time - _duration)
            {
                _lastUpdateTime = Time.time;
                _event.Invoke();
            }
    }
}
