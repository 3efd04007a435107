/*
 * Serializable value holding the audio clip names a tile uses for appear, click, match, move,
 * crush and collect events, filled through Unity serialization and exposed read-only.
 */
using UnityEngine;

[System.Serializable]
public struct TileAudioFXData
{
    [SerializeField] private string   _onAppearClipName;
    [SerializeField] private string   _onClickClipName;
    [SerializeField] private string _onMatchClipName;
    [SerializeField] private string _onMoveClipName;
    [SerializeField] private string _onCrushClipName;
    [SerializeField] private string _onCollectClipName;

    public string AppearClipName => _onAppearClipName;
    public string ClickClipName => _onClickClipName;
    public string MatchClipName => _onMatchClipName;
    public string MoveClipName => _onMoveClipName;
    public string CrushClipName => _onCrushClipName;
    public string CollectClipName => _onCollectClipName;
}
