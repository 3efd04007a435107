/*
 * A character's sounds for the story's actions (PlaySoundAction): PlaySound plays the sound of that name
 * from the audio bundle, as the character's animator plays its animations' sounds.
 */
using UnityEngine;

namespace CharacterSystem
{
    public class PlaySoundFromQuestNode : MonoBehaviour
    {
        public void PlaySound(string soundName)
        {
            var clip = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<AudioClip>("audioresources", soundName, true);
            if (clip)
            {
                MonoSingleton<AudioManager>.Instance.PlayUISound(clip, 1f, true);
            }
        }
    }
}
