/*
 * On Start, finds every ExpectedFixedText in the scene and runs its Fix.
 */
using UnityEngine;

public class ArabicSupportTester : MonoBehaviour {
	public ExpectedFixedText[] ExpectedTexts;

	// Use this for initialization
	void Start () {

		ExpectedTexts = FindObjectsOfType(typeof(ExpectedFixedText)) as ExpectedFixedText[];

		foreach (ExpectedFixedText t in ExpectedTexts) {
			t.Fix();
		}

	}

}
