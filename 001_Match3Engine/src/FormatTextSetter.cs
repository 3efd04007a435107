/*
 * Sends one argument list through each element's formatter asset and raises that element's string
 * event with the result, updating several texts in one call.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class FormatTextSetter
{
    [SerializeField]
    private Element[] _elements;

    public void SetText(params object[] args)
    {
        for (var i = 0; i < _elements.Length; i++)
        {
            var formatter = _elements[i].textFormatter as ITextFormatter;
            // Assets not implementing ITextFormatter are skipped.
            if (formatter != null)
            {
                _elements[i].action.Invoke(formatter.Format(args));
            }
        }
    }

    [Serializable]
    public class Element
    {
        [Validate(typeof(ITextFormatter))]
        public ScriptableObject textFormatter;
        public TypedUnityEvents.StringUnityEvent action;
    }
}
