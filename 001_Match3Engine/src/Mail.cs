/*
 * Holds a mail message read from XML. ReadXml fills the display keys from the root element's
 * attributes and builds Rewards from each "reward" element, choosing a MailRewardBase subclass by
 * its type attribute. Rewards are then turned into standard BaseReward objects, either for display
 * through the cached GetRewardList or for granting through ReceiveAllRewards. ReadXml must run
 * before any reward method, since Rewards stays null until it does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public class Mail
{
    /// <summary>
    /// Built on the first GetRewardList call and reused afterwards. ReadXml does not reset it.
    /// </summary>
    private RewardsList _rewardsList;

    public Mail(string id)
    {
        Id = id;
    }

    public string Id { get; private set; }

    public string PrefabName { get; private set; }

    public string IconName { get; private set; }

    public string UISpriteName { get; private set; }

    public string TitleTextKey { get; private set; }

    public string MailTextKey { get; private set; }

    public string ButtonTextKey { get; private set; }

    public List<MailRewardBase> Rewards { get; private set; }

    public RewardsList GetRewardList()
    {
        if (_rewardsList == null)
        {
            var list = new List<BaseReward>();
            for (var i = 0; i < Rewards.Count; i++)
            {
                list.Add(Rewards[i].ConvertToStandartReward());
            }

            _rewardsList = new RewardsList(list);
        }

        return _rewardsList;
    }

    /// <summary>
    /// Builds a fresh list instead of using the cache, grants it with the Default source, and
    /// tracks the grant as Rewarded. The trigger id comes from the mail Id, so mail "42" gives
    /// "mail_reward_42".
    /// </summary>
    public void ReceiveAllRewards()
    {
        var list = Rewards.Select(x => x.ConvertToStandartReward()).ToList();

        var rewardsList = new RewardsList(list);
        rewardsList.ReceiveAllRewards(RewardSourceType.Default);
        rewardsList.TrackProductMovement(new ProductMovementSource
        {
            action        = ProductAction.Rewarded,
            triggerId     = $"mail_reward_{Id}",
            triggerSourceId = "location"
        });
    }

    /// <summary>
    /// Returns the first reward of type T, or null if there is none. When two coin rewards exist,
    /// only the first is returned.
    /// </summary>
    public T GetRewardByType<T>() where T : MailRewardBase
    {
        return Rewards.FirstOrDefault(x => x is T) as T;
    }

    public bool ReadXml(XmlReader reader)
    {
        reader.MoveToContent();

        // GetAttribute returns null for any attribute the element does not have.
        PrefabName     = reader.GetAttribute("prefabName");
        IconName       = reader.GetAttribute("iconName");
        UISpriteName   = reader.GetAttribute("uiSprite");
        TitleTextKey   = reader.GetAttribute("titleTextKey");
        MailTextKey    = reader.GetAttribute("mailTextKey");
        ButtonTextKey  = reader.GetAttribute("buttonTextKey");
        Rewards        = new List<MailRewardBase>();
        try
        {
            reader.MoveToContent();
            // ReadToFollowing searches forward in document order, so "reward" elements at any
            // depth below the current node are found.
            while (reader.ReadToFollowing("reward"))
            {
                reader.MoveToContent();
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var      subtree = reader.ReadSubtree();
                    // The type attribute is read from the outer reader, which still sits on the
                    // reward element.
                    var      typeStr    = reader.GetAttribute("type");
                    MailRewardBase reward = null;
                    switch (typeStr)
                    {
                        case "coins":
                            reward = new CoinsMailReward();
                            break;
                        case "booster":
                            reward = new BoosterMailReward();
                            break;
                        default:
                            // An unknown type is logged and produces no reward, and parsing moves
                            // on to the next element.
                            Debug.LogFormat("Unknown action type: {0}", typeStr);
                            break;
                    }
                    // A reward whose own ReadXml fails is dropped. It has already logged its
                    // error.
                    if (reward != null && reward.ReadXml(subtree))
                    {
                        Rewards.Add(reward);
                    }
                }
            }
            // Returns true even when some rewards were skipped. It returns false only when an
            // exception escapes the loop.
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
        return false;
    }
}
