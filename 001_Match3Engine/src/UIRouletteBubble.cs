/*
 * One roulette bubble. It finds its settings by matching its GameObject name to an imageName and
 * stays inactive if none matches. It grows in along the settings path showing its image or its
 * question mark, and shrinks along a path toward the spawn position when hidden. When blown up it
 * plays its particles, resets and tells the window to show the reward. Clicks are forwarded to the
 * window.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;

public class UIRouletteBubble : MonoBehaviour
{

	#region INSPECTOR
	[SerializeField] private GameObject _goImage;
	[SerializeField] private GameObject _goQuestion;
	[SerializeField] private float _animDuration;
	[SerializeField] private float _animDelay;
	[SerializeField] private ParticleSystem _particleSystem;
	#endregion;

	UIRouletteWindow _window;
	UIRouletteAnimationSettings _animSettings;
	BubbleSettings _bs;

	#region  PUBLIC METHODS
	public void SetData( UIRouletteWindow window, UIRouletteAnimationSettings animSettings )
	{
		_window = window;
		_animSettings = animSettings;

		_bs = _animSettings.GetBubbleSettings().FirstOrDefault( x => name.Equals( x.imageName ) );

		gameObject.SetActive( _bs != null );
		if( _bs != null )
		{
			Reset();
		}
	}

	public void AnimateShowImages( float duration )
	{
		_goImage.SetActive( true );
		_goQuestion.SetActive( false );

		AnimateShow( duration );
	}

	public void AnimateShowQuestions( float duration )
	{
		_goImage.SetActive( false );
		_goQuestion.SetActive( true );

		AnimateShow( duration );
	}

	public void AnimateBlowUp( float duration )
	{
		transform.DOScale( new Vector3( _animSettings.blowUpScale, _animSettings.blowUpScale, 1 ), duration );
		transform.DOLocalMove( _animSettings.blowUpPosition, duration )
				 .OnComplete( () =>
				 {
					 _particleSystem.gameObject.SetActive( false );
					 _particleSystem.gameObject.SetActive( true );
					 _particleSystem.Play();

					 // Reset puts the bubble back at the spawn position at zero scale, ready for
					 // the next show.
					 Reset();
					 _window.ShowReward();
				 } );
	}

	public void AnimateHide( float duration )
	{
		transform.DOScale( new Vector3( 0, 0, 1 ), duration );
		transform.DOLocalPath( _bs.GetPath(  _animSettings.spawnPosition,true ), duration,PathType.CatmullRom, PathMode.Sidescroller2D, 10);
	}

	#endregion
	#region  INSPECTOR METHODS
	public void OnButtonClick()
	{
		_window.OnBubbleClick( this );
	}
	#endregion
	#region  PRIVATE METHODS

	/// <summary>
	/// Only x and y are zeroed; z stays 1.
	/// </summary>
	private void Reset()
	{
		transform.localPosition = _animSettings.spawnPosition;

		transform.localScale = new Vector3( 0, 0, 1 );
	}
	
	private void AnimateShow( float duration )
	{
		// Scale and path motion both wait _animDelay before they start.
		transform.DOScale( Vector3.one, duration )
				 .SetDelay( _animDelay );
		transform.DOLocalPath(_bs.GetPath(), duration, PathType.CatmullRom, PathMode.Sidescroller2D, 10)
				 .SetDelay( _animDelay );
	}
	#endregion
}
