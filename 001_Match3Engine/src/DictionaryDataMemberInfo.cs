/*
 * Unity component whose Start and Update hooks run no code.
 */
using UnityEngine;

public class DictionaryDataMemberInfo : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
