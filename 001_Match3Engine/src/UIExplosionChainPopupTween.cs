/*
 * Popup that shows the localized "BoomX" text for the chain length with a random gradient. It
 * scales up and fades in over 0.1, holds for 0.5, then shrinks to 0.9 and fades out over 0.2.
 * After that it destroys its own GameObject.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class UIExplosionChainPopupTween : UIElementBaseAnimation
{
	public Vector3 pos;
	/// <summary>
	/// Used both in the text key and as an index into scales, so it must be a valid index of
	/// scales.
	/// </summary>
	public int length;
	public float[] scales;
	public TMP_ColorGradient[] colors;

	private bool _animate;
	private Sequence _seq;

	public override void ShowElement(UIAnimationMode mode = UIAnimationMode.Default)
    {
		_animate = true;
		var _text = GetComponentInChildren<TMP_Text>();
		_text.text = Language.Get("BoomX" + length, "Match3");

		// Keeps the original color before clearing it, so the fade-in returns to it.
		var _color = _text.color;
		pos.z = 0f;

		var randomColorIndex = Random.Range(0, colors.Length);
		_text.colorGradientPreset = colors[randomColorIndex];
		_text.color = Color.clear;
		transform.position = pos;
		transform.localScale = Vector3.one * 0.5f;
		_seq = DOTween.Sequence();
		_seq.Append(transform.DOScale(scales[length], 0.1f));
		_seq.Join(_text.DOColor(_color, 0.1f));
		_seq.AppendInterval(0.5f);
		_seq.Append(transform.DOScale(0.9f, 0.2f));
		_seq.Join(_text.DOColor(Color.clear, 0.2f));
		_seq.AppendCallback(TryDestroyObject);
    }

	public override void HideElement(UIAnimationMode mode = UIAnimationMode.Default)
    {
        // Completing with callbacks also runs TryDestroyObject, so both branches end by destroying
        // the popup.
        if (!_seq.IsComplete())
        {
			_seq.Complete(true);
		}
		else
        {
			TryDestroyObject();
		}
    }

	private void TryDestroyObject()
    {
        if (gameObject != null)
        {
			Destroy(gameObject);
		}
	}

    public override bool IsAnimationPlaying()
    {
		// Set to true in ShowElement and never set back, so this stays true until the object is
		// destroyed.
		return _animate;
    }
}
