/*
 * One labelled segment of a progress bar that stores an integer, shows it as text, and exposes its
 * image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class UIProgressBarPart : MonoBehaviour
{
  [SerializeField]
  protected TMP_Text m_Info;
  [SerializeField]
  protected Image m_Image;
  [SerializeField]
  protected int m_Value;
  [SerializeField]
  protected UISpriteAssetReference reference;

  public Image Image {
    get { return m_Image; }
  }
  void Awake ()
  {
    // The reference's object is loaded only when a reference is assigned.
    if (reference) {
      reference.LoadObject ();
    }
  }

  public virtual int GetValue ()
  {
    return m_Value;
  }

  /// <summary>
  /// Keeps the stored value and the label text in step.
  /// </summary>
  public virtual void SetValue (int value)
  {
    m_Value = value;
    m_Info.text = value.ToString ();
  }
}
