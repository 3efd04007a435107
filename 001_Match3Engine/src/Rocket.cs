/*
 * A rocket that a rocket bomb sends off: it flies from the bomb to its target slot (locked while it
 * flies, the board waiting on it), blows the slot up there and is gone; the slot is free again and
 * no longer a bomb's target.
 */
using System.Collections;
using Match3Engine;
using UnityEngine;

public class Rocket : MonoBehaviour
{
    public float FlySpeed = 12f;

    public ArtRootVerticalGroup artRootComponent;

    public void MoveToSlot(Slot target)
    {
        SessionAssistant.Instance.Waiting(1);
        StartCoroutine(Fly(target));
    }

    private IEnumerator Fly(Slot target)
    {
        Transform tr = transform;
        while (target != null && tr.position != target.transform.position)
        {
            tr.position = Vector3.MoveTowards(tr.position, target.transform.position, FlySpeed * Time.deltaTime);
            yield return null;
        }
        if (target != null)
        {
            target.locked = false;
            BombRocket.unavailableTargetSlots.Remove(target);
            BoostManager.Instance.ExplodeSlot(target);
        }
        SessionAssistant.Instance.Waiting(-1);
        Destroy(gameObject);
    }
}
