/*
 * Save record for a collection item that packs its boolean states into one flags value, so only an
 * id and a single integer are written. The bool properties read and set single bits through
 * CheckFlags and SetFlags.
 */
using GameDevWare.Serialization;
using System;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<CollectionItemSave>))]
public class CollectionItemSave
{
	[Flags]
	public enum SaveFlags
	{
		None = 0,
		Locked = 1,
		IsAvailable = 2,
		AvailableInMyShop = 4,
		RewardTaken = 8
	}

	[ExtendedDataMember("si")]
	public int SaveId { get; set; }

	[ExtendedDataMember("f")]
	public SaveFlags Flags { get; set; }

	public bool Locked
	{
		get
		{
			return CheckFlags(SaveFlags.Locked);
		}
		set
		{
			SetFlags(SaveFlags.Locked, value);
		}
	}

	public bool IsAvailable
	{
		get
		{
			return CheckFlags(SaveFlags.IsAvailable);
		}
		set
		{
			SetFlags(SaveFlags.IsAvailable, value);
		}
	}

	public bool AvailableInMyShop
	{
		get
		{
			return CheckFlags(SaveFlags.AvailableInMyShop);
		}
		set
		{
			SetFlags(SaveFlags.AvailableInMyShop, value);
		}
	}

	public void SetFlags(SaveFlags flags, bool value)
	{
		if (value)
		{
			Flags |= flags;
		}
		else
		{
			// Clears only the given bits: for example, Flags 7 with flags 2 gives 5.
			Flags = (SaveFlags)((int)Flags & ~(int)flags);
		}
	}

	public bool CheckFlags(SaveFlags flags)
	{
		// True only when every requested bit is set, so passing None always gives true.
		return (Flags & flags) == flags;
	}
}
