/*
 * Context-menu helper that collects every BuildingTemplateTransitionAnimation under this object,
 * inactive ones included, and runs its two setup methods in order, printing progress.
 */
using UnityEngine;

public class Updater : MonoBehaviour
{
	private BuildingTemplateTransitionAnimation[] btta;
	[ContextMenu("Update")]
	private void UpdateBTTA ()
	{
		btta = GetComponentsInChildren<BuildingTemplateTransitionAnimation> (true);

		for (int i = 0; i < btta.Length; i++)
		{
			btta[i].FillOnlyWithSpriteRenderersForward ();
			btta[i].CreateCachedGameObjects ();
			print ("Update " + i);
		}
	}
}
