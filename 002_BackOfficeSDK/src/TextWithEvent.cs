/*
 * A Text that raises a serialized UnityEvent with the stored text every time text is assigned.
 */
using UnityEngine.UI;
using UnityEngine;

namespace BackOfficeSDK
{
  public class TextWithEvent : Text
  {
    [SerializeField]
    private OnChangeEvent _onValueChanged;

    /// <summary>
    /// The event receives base.text after assignment, and it is raised even when the value did not
    /// change.
    /// </summary>
    public override string text { get => base.text; set { base.text = value; _onValueChanged.Invoke(base.text); } }

    [System.Serializable]
    public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }
  }
}
