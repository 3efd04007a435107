/*
 * Shows a short-lived popup of reward items next to a tapped button. SetData places and sizes the
 * background from the button and the reward count, then fills rewardsRoot with one prefab per
 * reward. Any mouse press while the window is open closes it, and closing destroys the spawned
 * items.
 */
using UnityEngine;

public class DetailRewardPopUp : UIBaseWindow
{
    [SerializeField] private float _elementWidth = 0;
    [SerializeField] private float _nullWidth = 0;
    public RectTransform polzynok;
    public RectTransform rewardsRoot;
    public RectTransform bg;
    public RectTransform centerBg;

    /// <summary>
    /// A press anywhere closes the popup, including a press on the popup itself; presses in other
    /// window states are ignored.
    /// </summary>
    private void Update()
    {
        if (CurrentState == WindowState.Opened && Input.GetMouseButtonDown(0))
        {
            CloseWindow();
        }
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        BringToTheForeground();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        foreach (Transform tr in rewardsRoot)
        {
            Destroy(tr.gameObject);
        }
    }

    /// <summary>
    /// Converts each tournament reward entry through BaseReward.CreateRewardByRewardData and
    /// forwards the array. A null reward or a null rewards array leaves the popup unchanged.
    /// </summary>
    public void SetData(M3TournamentReward m3Reward, RectTransform butRect)
    {
        if (m3Reward != null && m3Reward.rewards != null)
        {
            BaseReward[] reward = new BaseReward[m3Reward.rewards.Length];
            for (int i = 0; i < m3Reward.rewards.Length; i++)
            {
                reward[i] = BaseReward.CreateRewardByRewardData(m3Reward.rewards[i]);
            }

            SetData(reward, butRect);
        }
    }

    public void SetData(BaseReward[] rewards, RectTransform butRect)
    {
        // The button's world position is mapped into centerBg's local space so that bg sits at the
        // button.
        var poz = centerBg.InverseTransformPoint(butRect.position);
        bg.localPosition = new Vector3(poz.x, poz.y, 0);
        // Width grows with each reward. With _nullWidth 40 and _elementWidth 100, three rewards
        // give 340. Rewards whose prefab fails to load still add to the width.
        bg.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _nullWidth + _elementWidth * rewards.Length);

        for (int i = 0; i < rewardsRoot.childCount; i++)
        {
            Destroy(rewardsRoot.GetChild(i).gameObject);
        }

        for (int i = 0; i < rewards.Length; i++)
        {
            BaseReward reward = rewards[i];

            GameObject go = ResourceManager.GetResource<GameObject>("RewardPrefabs", reward.GetUIPrefabName());

            if (go != null)
            {
                UIRewardItem rewardItem = Instantiate(go, rewardsRoot, false).GetComponent<UIRewardItem>();
                rewardItem.SetReward(reward, true);
            }
        }
    }
}
