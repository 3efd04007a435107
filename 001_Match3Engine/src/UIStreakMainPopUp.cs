/*
 * Streak popup that places a particle effect on the pack matching the streak part's pack index
 * when initialized, and destroys it on close.
 */
using UnityEngine;

public class UIStreakMainPopUp : UISpecialEventPopup
{
    [SerializeField]
    private Transform[] packsTr;

    [SerializeField]
    private float animDuration;

    [SerializeField]
    private GameObject particleEffectPrefab;

    private GameObject _particleEffect;

    protected override void OnInit(SpecialEventItem specialEvent)
    {
        base.OnInit(specialEvent);
        int packIndex = specialEvent.GetPart<StreakEventPart>().GetPackIndex();        
        ShowPack(packIndex);
    }

    private void ShowPack(int index)
    {
        // An index outside packsTr spawns no effect.
        if(index < 0 || index >= packsTr.Length)
        {
            return;
        }

        _particleEffect = Instantiate(particleEffectPrefab, packsTr[index]);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();

        // Only the most recently spawned effect is held and destroyed.
        if(_particleEffect != null)
        {
            Destroy(_particleEffect);
        }
    }
}
