/*
 * Draws a single row of the top-score tournament leaderboard, building on the scooter tournament
 * row. SetPreset highlights the player's own row and shows the decoration preset chosen by rank,
 * with every rank past the last preset using the last one. LoadPlayerIcon shows a downloaded,
 * built-in or default avatar, and UpdateRank picks a rank icon and shows the reward image only for
 * ranks that earn a reward. SetUIItemData runs the base setup, then refreshes the reward sprite.
 */
using System;
using Assets.Scripts.Core;
using M3Tournaments;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace TopScoreTournament
{
    public class LeaderboardItemTopScoreTournament : LeaderboardItemScooterTournament
    {
        [SerializeField] private Color _userTextColor;
        [SerializeField] private List<TopScoreLeaderboardPresetData> _presetData = new List<TopScoreLeaderboardPresetData>();

        public override void SetUIItemData(M3TournamentLeaderboardDTO itemDTO, TournamentPart part)
        {
            base.SetUIItemData(itemDTO, part);
            
            UpdateRewardSprite(itemDTO);
        }
        
        protected override void SetPreset(M3TournamentLeaderboardDTO dto)
        {
            var isUser = dto.mine;
            
            _userElements.ForEach(x => x.SetActive(isUser));
            _defaultElements.ForEach(x => x.SetActive(!isUser));
            
            _playerName.color = isUser ? _userTextColor : Color.white;
            _itemPosition.color = isUser ? _userTextColor : Color.white;

            // For ranks of 1 and above this is rank - 1, and rank 0 or below gives 0. For example,
            // rank 3 with 4 presets gives preset 2, and rank 10 gives the last preset.
            var index = Mathf.Clamp(dto.rank - 1, 0, dto.rank - 1);
            
            if (index < _presetData.Count - 1)
            {
                ChangePreset(index);
            }
            else
            {
                ChangePreset(_presetData.Count - 1);
            }
        }

        /// <summary>
        /// Activates the plague, selected and score objects of the chosen preset only. An index of
        /// -1, from an empty list, turns nothing on.
        /// </summary>
        private void ChangePreset(int index)
        {
            for (int i = 0; i < _presetData.Count; i++)
            {
                var preset = _presetData[i];
                
                preset.plague.SetActive(index == i);
                preset.selected.SetActive(index == i);
                preset.score.SetActive(index == i);
            }
        }

        protected override void LoadPlayerIcon(M3TournamentLeaderboardDTO itemDTO)
        {
            _avatar.enabled = true;

            // An aid of -1 or 0 means no built-in avatar, so the avatar is downloaded by fb id
            // when one exists, and the default sprite is used otherwise.
            if (itemDTO.aid == -1 || itemDTO.aid == 0)
            {
                if (!string.IsNullOrEmpty(itemDTO.fb))
                {
                    GameManager.Managers.AvatarManager.GetAvatar(OnAvatarDownloaded, itemDTO.fb, itemDTO.aid);
                }
                else
                {
                    _avatar.sprite = _defaultAvatar;
                }
            }
            else
            {
                _avatar.sprite = ResourceManager.GetProfileSettings().GetSpriteByAvatarKey(itemDTO.aid);
            }
        }

        protected override void UpdateRank(M3TournamentLeaderboardDTO itemDTO, M3TournamentType type = M3TournamentType.Day)
        {
            _itemPosition.text = itemDTO.rank.ToString();

            // Only the first icon set is used.
            if (_icons.Count() > 0 && _icons[0] != null)
            {
                var icons = _icons[0];
                
                // Compares the rank against the level of the last entry in _part.rewards, so
                // rewards must not be empty.
                if (itemDTO.rank <= _part.rewards[_part.rewards.Count - 1].level)
                {
                    SetRewardImage(true);
                    
                    // Uses the same clamping as SetPreset, so ranks past the sprite list show its
                    // last sprite.
                    var index = Mathf.Clamp(itemDTO.rank - 1, 0, itemDTO.rank - 1);
                    if (index < icons.sprites.Length - 1)
                    {
                        _iconImage.sprite = icons.sprites[index];
                    }
                    else
                    {
                        _iconImage.sprite = icons.sprites[icons.sprites.Length - 1];
                    }
                }
                else
                {
                    // Ranks outside the reward range still get the last sprite, but the reward
                    // image is hidden.
                    _iconImage.sprite = icons.sprites[icons.sprites.Length - 1];
                    SetRewardImage(false);
                }
            
            }
        }
    }
}
