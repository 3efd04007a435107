/*
 * One skin a customizable building can wear: its id, the name of the skin object that shows it,
 * whether the player owns it and whether it is one that is never sold.
 */
using System;

[Serializable]
public class BuildingSkinOption
{
	public string Id;

	public string Name;

	public bool Purchased;

	public bool NotPurchasable;
}
