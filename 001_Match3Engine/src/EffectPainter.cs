/*
 * Tints every listed sprite renderer and particle system with one color chosen by an integer id.
 * When useSets is on, the id is looked up in a list of id-color pairs; otherwise it is used as an
 * index into a plain color array.
 */
using UnityEngine;

public class EffectPainter : MonoBehaviour, IPainter
{
    public Color[] colors;
    public SpriteRenderer[] renderers;
    public ParticleSystem[] particles;
	public EffectColorSet[] colorSets;
	public bool useSets;

    public void SetColor(int colorId)
    {
        if (useSets)
        {
            // Only the first set whose colorId matches is applied; if none matches, nothing
            // changes.
            for (int i = 0; i < colorSets.Length; i++)
            {
                if (colorSets[i].colorId == colorId)
                {
                    SpriteRenderer[] array = renderers;
                    for (int j = 0; j < array.Length; j++)
                    {
                        array[j].color = colorSets[i].color;
                    }
                    ParticleSystem[] array2 = particles;
                    for (int j = 0; j < array2.Length; j++)
                    {
                        array2[j].startColor = colorSets[i].color;
                    }
                    break;
                }
            }
        }
        else
        {
            // Ids at or past the end of colors leave every renderer and particle untouched.
            if (colorId < colors.Length)
            {
                SpriteRenderer[] array = renderers;
                for (int j = 0; j < array.Length; j++)
                {
                    array[j].color = colors[colorId];
                }
                ParticleSystem[] array2 = particles;
                for (int j = 0; j < array2.Length; j++)
                {
                    array2[j].startColor = colors[colorId];
                }
            }
        }
    }

	[System.Serializable]
	public struct EffectColorSet
	{
		public int colorId;
		public Color color;
	}
}
