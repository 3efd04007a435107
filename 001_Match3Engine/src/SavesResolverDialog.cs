/*
 * The player's choice between this device's saves and the game server's, when the resolver may not
 * merge them on its own (ConflictResolver): the resolver behaviour's title and text, and one button
 * for each side. Accepting keeps the local saves, declining takes the server's; the close callback
 * hears which. Escape does not close it.
 */
using TMPro;
using UnityEngine;

public class SavesResolverDialog : BaseDialog
{
    [SerializeField]
    private TMP_Text _titleText;

    [SerializeField]
    private TMP_Text _descriptionText;

    protected override void OnOpen(params object[] param)
    {
        _blockWindowEscape = true;
        var behaviour = (BaseResolverBehaviour)param[0];
        _titleText.text = Language.Get(behaviour.GetTitleTextKey());
        _descriptionText.text = Language.Get(behaviour.GetDescTextKey());
    }
}
