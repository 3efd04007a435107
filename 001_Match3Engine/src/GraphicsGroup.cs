/*
 * Groups an array of renderers with one SDMaterial in a serializable struct.
 */
using System;
using UnityEngine;

[Serializable]
public struct GraphicsGroup
{
	public Renderer[] Renderers;
	public Material SDMaterial;
}
