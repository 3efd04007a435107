/*
 * Editor context-menu test that shakes this object's position with DOTween and logs when the shake
 * finishes.
 */
using UnityEngine;
using DG.Tweening;

public class NewBehaviourScript : MonoBehaviour
{
    Tweener tweener;
    public float duration = 1f;
    public float strength = 1f;
    public float randomness = 90f;
    public int vibrato = 10;

    [ContextMenu("Test")]
    void Test() {
        // SetLoops(2) plays the shake twice, and OnComplete fires only after the last loop.
        tweener = transform.DOShakePosition(duration, strength, vibrato, 90f).OnComplete(Finish).SetLoops(2).Play();
        DOTween.Play(tweener);
    }

    void Finish() {
        Debug.Log("Finish");
    }
}
