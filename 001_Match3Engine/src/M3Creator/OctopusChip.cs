/*
 * Editor chip for an octopus. Its first attribute is a numeric id and its second is a level.
 * Initialize and every attribute change redraw the level image and the id label. For auto-fill,
 * GetStartIndex scans the controller's field for the lowest free id, and FillFromPrevious writes
 * that id into attribute 0.
 */
using System.Collections.Generic;
using M3Creator;
using UnityEngine;
using UnityEngine.UI;

namespace M3Creator
{
    public class OctopusChip : BaseChip, IAutoFill
    {
        [SerializeField] private Text _idText;
        
        #region Overrides of BaseChip

        public override void Initialize()
        {
            base.Initialize();
            // Passes each stored value back through the override, so the image and label match
            // attributes that were set before the chip was shown.
            for (int i = 0; i < attributes.Length; i++)
            {
                OnAttributeValueChanged(i, attributes[i].attValue);
            }
        }
        
        #endregion

        #region Implementation of IAutoFill

        public void FillFromPrevious(IAddAttribute addAttribute, int startIndex)
        {
            // Calls the base directly, so only the id label is redrawn here and the level image is
            // left as it is.
            base.OnAttributeValueChanged(0, startIndex.ToString());
            _idText.text = startIndex.ToString();
        }
        
        public int GetStartIndex ()
        {
            List<int> all = new List<int>();
            List<int> employed = new List<int>();

            const int minId = 1;
            
            // The candidates run from 1 to 99, because the loop stops before 100.
            int totalOctopuses = 100;
            for (int i = minId; i < totalOctopuses; i++)
            {
                all.Add(i);    
            }
       
            Cell[,] field = M3CreatorController.Instance.GetField();
            Vector2Int size = M3CreatorController.Instance.GetFieldSize();
            for (int x = 0; x < size.x; x++)
            {
                for (int y = 0; y < size.y; y++)
                {
                    OctopusChip octopusChip = field[x, y].GetChip() as OctopusChip;
                    if (octopusChip == null) continue;
                    int id = octopusChip.attributes[0].GetIntValue();
                    // An id used by several chips on the field is recorded only once.
                    if (employed.Contains(id)) continue;
                    employed.Add(id);
                }    
            }

            // Returns the smallest candidate that is not taken; for example, ids 1, 2 and 4 in use
            // give 3.
            for (int i = 0; i < all.Count; i++)
            {
                if (employed.Contains(all[i])) continue;
                return all[i];
            }

            // Reached only when every id from 1 to 99 is taken.
            return minId;
        }
        
        #endregion

        #region Overrides of BaseChip

        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int id = attributes[0].GetIntValue();
            int level = attributes[1].GetIntValue();
            // The level starts at 1 while image indices start at 0, so level 2 shows imgs[1].
            ChangeView(artRoot.imgs, x => x == level - 1);
            _idText.text = id.ToString();
        }
        
        #endregion
    }
}
