/*
 * Holds an input and expected output pair. Fix stores the shaped result in Fixed so it can be
 * compared with Expected.
 */
using UnityEngine;

public class ExpectedFixedText : MonoBehaviour {
	
	[TextArea]
	public string Unfixed;
	[TextArea]
	public string Expected;
	public bool ShowTashkeel;
	public bool UseHinduNumbers = true;
	public string Fixed { get; private set; }


	public void Fix()
	{
		Fixed = ArabicSupport.ArabicFixer.Fix(Unfixed, ShowTashkeel, UseHinduNumbers);
	}





}
