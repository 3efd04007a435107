/*
 * Soil on a slot, drawn as a bordered tile that joins the soil and the diggers beside it: an edge
 * shows on each side whose neighbour has no slot, or holds neither soil nor a digger.
 */
using System.Collections.Generic;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    public class Soil : Ability, IBorder
    {
        [SerializeField] private BorderedTile _tile;

        public override string MechSetName
        {
            get { return Constants.SOIL_ABILITY; }
        }

        public void RefreshBorders(Match3Field m3Field)
        {
            Slot slot = GetSlot();
            if (slot == null)
            {
                return;
            }
            foreach (KeyValuePair<int, int[]> dir in Utils.DirMap)
            {
                Slot near = m3Field.GetSlot(slot.x + dir.Value[0], slot.y + dir.Value[1]);
                _tile.Env[dir.Key] = near == null || (near.GetChild<DiggerElement>() == null && near.GetChild<Soil>(true) == null);
            }
            _tile.UpdateState();
        }
    }
}
