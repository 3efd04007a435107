/*
 * A friend in the journal's friends page (UIJournalFriendsContainer): the friend's picture (the
 * common resources' sprite named after the friend), and the locked mark while the friend is not met.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ItemsSystem
{
	public class UIJournalFriend : UIObject<JournalFriend>, IPoolableObject
	{
		[SerializeField]
		private Image _image;

		[SerializeField]
		private GameObject _lockedMark;

		public void UpdateImage()
		{
			_image.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>("commonresources", Origin.SpriteName, true);
			_lockedMark.SetActive(!Origin.Unlocked);
		}

		public void Reset()
		{
		}

		public void InitPool()
		{
		}
	}
}
