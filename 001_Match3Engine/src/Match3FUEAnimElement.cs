/*
 * Loops a set of FUE animations one after another. On Start, unless imageName is set, it puts its
 * own Animation (if it has one) first in a queue. It then clones each additionalAnims entry under
 * parentObj, with scaleToSet and fixedPosition, and stops and hides every entry. It plays the
 * first entry and asks InvokeHelper to call PlayNext after that clip's length. PlayNext keeps
 * cycling the queue until the current entry has been destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Match3FUEAnimElement : MonoBehaviour
{
	public string titleKey;
	public string overviewKey;
	
	public Sprite iconName;
	
	public string imageName;
	
	public List<string> mechanicNames;

	/// <summary>
	/// Дополнительные анимации которые будут проиграны по очереди после данной
	/// </summary>
	[Tooltip("Дополнительные анимации которые будут проиграны по очереди после данной")]
	public List<Animation> additionalAnims;
	[HideInInspector]
	public RectTransform parentObj;
	[HideInInspector]
	public bool canSpamAdditional;
	[HideInInspector]
	public Vector3 fixedPosition;
	[HideInInspector]
	public float scaleToSet = 1;
	/// <summary>
	/// Playback queue. Example: its own Animation plus two additional ones give three entries,
	/// played in the order 0, 1, 2, 0, and so on.
	/// </summary>
	private List<Animation> _spamedAnims = new List<Animation>();
	private int _queueIndex = 0;
	private void Start()
	{
		if(!string.IsNullOrEmpty(imageName))
		{
			return;
		}
		if(canSpamAdditional && additionalAnims != null && additionalAnims.Count > 0)
		{
			var newAnim = GetComponent<Animation>();
			if(newAnim) // доп. аним в сцене
			{
				newAnim.playAutomatically = false;
				newAnim.Stop();
				gameObject.SetActive(false);
				_spamedAnims.Add(newAnim);
			}
			for(int i = 0; i < additionalAnims.Count; i++)
			{
				var anim = Instantiate(additionalAnims[i], parentObj,false);
				anim.transform.localScale = new Vector3(scaleToSet, scaleToSet, scaleToSet);
				anim.transform.localPosition = fixedPosition;
				anim.playAutomatically = false;
				anim.Stop();
				anim.gameObject.SetActive(false);
				_spamedAnims.Add(anim);
			}

			// Index 0 may be this object's own Animation, which reactivates the GameObject hidden
			// just above.
			_spamedAnims[_queueIndex].gameObject.SetActive(true);
			_spamedAnims[_queueIndex].Play();
			InvokeHelper.Invoke(PlayNext, _spamedAnims[_queueIndex].clip.length);
		}
	}

	/// <summary>
	/// Hides and stops the current entry, wraps the index back to 0 past the end, shows and plays
	/// the next entry, and schedules itself again.
	/// </summary>
	private void PlayNext()
	{
		// уничтожились вместе с контейнером
		if(_spamedAnims[_queueIndex] == null)
			return;
		
		_spamedAnims[_queueIndex].Stop();
		_spamedAnims[_queueIndex].gameObject.SetActive(false);
		if(++_queueIndex >= _spamedAnims.Count)
			_queueIndex = 0;
		_spamedAnims[_queueIndex].gameObject.SetActive(true);
		_spamedAnims[_queueIndex].Play();
		InvokeHelper.Invoke(PlayNext, _spamedAnims[_queueIndex].clip.length);
	}
}
