/*
 * Variant of UIPurchaser that, while isSlowGoing is set, glides toward the target instead of
 * snapping. Its speed grows by 0.01 per call up to maxSpeed, and on arrival it snaps, resets speed
 * and clears the flag.
 */
using UnityEngine;

public class UIMoveToTarget : UIPurchaser
{
    [SerializeField] private float maxSpeed;
    private float speed;
    [System.NonSerialized] public bool isSlowGoing;
    
    protected override void Purchase()
    {
        if(isSlowGoing)
        {
            float width = Vector3.Distance(_target.position, transform.position);
            speed += 0.01f;
            speed = Mathf.Clamp(speed, 0, maxSpeed);
                
            // For example, with maxSpeed 0.05 the step lengths are 0.01, 0.02 and so on up to
            // 0.05. Once the remaining distance is no greater than speed, the element lands
            // exactly on the target.
            if(width > speed)
            {
                transform.position += Vector3.ClampMagnitude(_target.position - transform.position, speed);
            }
            else
            {
                transform.position = _target.position;
                speed = 0;
                isSlowGoing = false;
            }
        }
        else
        {
            transform.position = _target.position;
        }

        ClampPos();
    }
}
