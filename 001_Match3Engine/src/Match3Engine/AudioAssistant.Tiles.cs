/*
 * The part of AudioAssistant that reads the board's pieces: LoadTilesSounds fetches the sounds that the
 * pieces of ContentAssistant name in their audio data.
 */
namespace Match3Engine
{
	public partial class AudioAssistant
	{
		/// <summary>
		/// Fetches the sounds that the board's pieces name in their audio data.
		/// </summary>
		public void LoadTilesSounds()
		{
			if (!ContentAssistant.HasInstance)
			{
				return;
			}
			foreach (ContentAssistant.ContentAssistantItem item in ContentAssistant.Instance.cItems)
			{
				if (item.item == null)
				{
					continue;
				}
				foreach (IAudioFX audioFX in item.item.GetComponentsInChildren<IAudioFX>(true))
				{
					TileAudioFXData data = audioFX.AudioFXData;
					LoadTileSound(data.AppearClipName);
					LoadTileSound(data.ClickClipName);
					LoadTileSound(data.MatchClipName);
					LoadTileSound(data.MoveClipName);
					LoadTileSound(data.CrushClipName);
					LoadTileSound(data.CollectClipName);
				}
			}
		}

		private void LoadTileSound(string clipName)
		{
			if (!string.IsNullOrEmpty(clipName))
			{
				_clips[clipName] = LoadClip(clipName);
			}
		}
	}
}
