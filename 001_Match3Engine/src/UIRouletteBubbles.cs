/*
 * Runs the roulette bubbles through three states: hidden, showing images while waiting for a
 * purchase, and showing questions while waiting for a spin. From hidden, a switch plays the show
 * animation at once. Between the two shown states, it first hides every active bubble and shows
 * the new content one animation duration later. Blowing up a bubble hides the others and sets the
 * state back to hidden. Only bubbles whose GameObject is active take part.
 */
using System;
using UnityEngine;

public class UIRouletteBubbles : MonoBehaviour
{
	#region  INSPECTOR
	[SerializeField] private UIRouletteBubble[] _bubbles;
	[SerializeField] private float _animDuration;
	[SerializeField] private TweenBouncer[] _decorBubbles;
	#endregion

	private UIRouletteAnimationSettings _animSettings;
	private RouletteBubbleAnimationState _currentAnimState;


	private enum RouletteBubbleAnimationState
	{
		Hidden,
		WaitingForPurchase,
		WaitingForSpin
	}

	#region PUBLIC METHODS
	public void SetData( UIRouletteWindow window, UIRouletteAnimationSettings animSettings )
	{
		_animSettings = animSettings;
		// Resetting to Hidden makes the next ShowImages or ShowQuestions animate in directly
		// instead of hiding first.
		_currentAnimState = RouletteBubbleAnimationState.Hidden;

		for ( int i = 0; i < _bubbles.Length; i++ )
		{
			var b = _bubbles[i];
			b.SetData( window, _animSettings );
		}
	}

	public void ShowImages()
	{
		SwitchAnimState( RouletteBubbleAnimationState.WaitingForPurchase );
	}

	public void ShowQuestions()
	{
		SwitchAnimState( RouletteBubbleAnimationState.WaitingForSpin );
	}

	public void BlowUpBubble( UIRouletteBubble bubble )
	{
		// The state is set without SwitchAnimState, so no hide-and-show runs; it only makes the
		// next show start from hidden.
		_currentAnimState = RouletteBubbleAnimationState.Hidden;

		DoForeachActiveBubble( x =>
		{
			if( x == bubble )
			{
				x.AnimateBlowUp( _animDuration );
			}
			else
			{
				x.AnimateHide( _animDuration );
			}
		} );
	}

	public void StartDecorBubbles()
	{
		for (int i = 0; i < _decorBubbles.Length; i++)
		{
			_decorBubbles[ i ].RestartTweener();
		}
	}

	#endregion

	#region  PRIVATE METHODS
	private void SwitchAnimState( RouletteBubbleAnimationState newAnimState )
	{
		// Requesting the current state again does nothing, so repeated ShowImages calls don't
		// restart the animation.
		if( _currentAnimState == newAnimState )
		{
			return;
		}

		var oldState = _currentAnimState;
		_currentAnimState = newAnimState;
		switch( _currentAnimState )
		{
			case RouletteBubbleAnimationState.WaitingForPurchase:
				{
                    if ( oldState == RouletteBubbleAnimationState.Hidden )
                        AnimateShowImages();
                    else
                        SwitchToImages();

                    break;
				}
			case RouletteBubbleAnimationState.WaitingForSpin:
				{
                      if ( oldState == RouletteBubbleAnimationState.Hidden )
                        AnimateShowQuestions();
                    else
                        SwitchToQuestions();
					break;
				}
		}
	}

	private void AnimateShowImages()
	{
		DoForeachActiveBubble( x => x.AnimateShowImages( _animDuration ) );
	}

	private void AnimateShowQuestions()
	{
		DoForeachActiveBubble( x => x.AnimateShowQuestions( _animDuration ) );
	}

	private void SwitchToImages()
	{
		DoForeachActiveBubble( x => x.AnimateHide( _animDuration ) );
		// The show waits one _animDuration so it starts as the hide tweens end. For example, with
		// 0.5, bubbles hide over 0.5 s and images begin at 0.5 s.
		InvokeHelper.Invoke( AnimateShowImages, _animDuration );
	}

	private void SwitchToQuestions()
	{
		DoForeachActiveBubble( x => x.AnimateHide( _animDuration ) );
		InvokeHelper.Invoke( AnimateShowQuestions, _animDuration );
	}


	private void DoForeachActiveBubble( Action<UIRouletteBubble> action )
	{
		for (int i = 0; i < _bubbles.Length; i++)
		{
			UIRouletteBubble b = _bubbles[ i ];
			if( b.gameObject.activeSelf)
			{
				action( b );
			}
		}
	}
	#endregion
}
