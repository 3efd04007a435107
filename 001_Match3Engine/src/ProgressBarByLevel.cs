/*
 * An offer asset implementing ICalculateValue that serializes a reward part and a result;
 * GetResult returns the result value stored in the asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ProgressBarByLevel", menuName = "Offer/ProgressBarByLevel")]
public class ProgressBarByLevel : ScriptableObject, ICalculateValue
{
    [SerializeField]
    private RewardPart _rewardPart;

    [SerializeField]
    private float _result;

    public void CalculateValues(float current)
    {
    }

    public float GetResult()
    {
        return _result;
    }
}
