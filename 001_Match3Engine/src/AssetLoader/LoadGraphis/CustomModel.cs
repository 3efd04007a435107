/*
 * Serializable class with no fields and only an empty parameterless constructor.
 */
using UnityEngine;
using AssetLoader;
using Match3Engine;

namespace AssetLoader.LoadGraphis
{
	[System.Serializable]
	public class CustomModel
	{


		public CustomModel()
		{
		}
	}
}
