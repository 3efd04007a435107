/*
 * One level entry in the challenge progress list. It switches between completed and default views
 * and can show a reward prefab. On click it asks the progress popup to show reward info for its
 * stored level number.
 */
using TMPro;
using UnityEngine;

public class UIChallengesProgressElement : MonoBehaviour
{
    public TextMeshProUGUI textElement;
    public RectTransform rewardObjRoot;
    public GameObject completedView;
    public GameObject defaultView;

    private int _levelNum;

    public void UpdateElement(bool complete)
    {
        completedView.SetActive(complete);
        defaultView.SetActive(!complete);
    }

    public void SetRewardToggle(bool status, GameObject rewardPrefab = null)
    {
        // Any earlier reward object is removed first, so at most one is added per call.
        foreach (Transform child in rewardObjRoot)
        {
            Destroy(child.gameObject);
        }

        if (status && rewardPrefab != null)
        {
            Instantiate(rewardPrefab, rewardObjRoot, false);
        }
    }

    public void SetLevelNum(int levelNum)
    {
        _levelNum = levelNum;
    }

    public void OnRewardButClick()
    {
        UIChallengesProgressPopup window = UIMainController.Instance.GetWindow<UIChallengesProgressPopup>(UIWindowType.ChallengeProgressPopup.ToString());
        window.OpenRewardInfo(_levelNum);
    }
}
