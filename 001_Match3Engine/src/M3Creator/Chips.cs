/*
 * Gives each chip type its own art handling. A chip keeps its images under an ArtRoot. After the
 * base class stores an attribute change, the chip rereads its attributes and picks which images to
 * show, mostly through ChangeView with an index predicate. Some chips also override
 * GetAttributesForSO, which copies the attributes array and rewrites the first value before it is
 * handed on; a color of 6, or 7 for fruit boxes, becomes 10.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace M3Creator
{
    public class ArtRoot : MonoBehaviour
    {
        public Image[] imgs;
        public Image EnableImage(int imgIndx)
        {
            // An out-of-range index returns null and leaves every image's active state unchanged.
            if (imgIndx < 0 || imgIndx >= imgs.Length) return null;

            for (int i = 0; i < imgs.Length; i++)
            {
                // Only the image at imgIndx ends up active.
                imgs[i].gameObject.SetActive(i == imgIndx);
            }
            return imgs[imgIndx];
        }
    }

    internal class CellphoneChip : BaseChip
    {
        public override XmlAddAttribute[] GetAttributesForSO()
        {
            XmlAddAttribute[] temp = new XmlAddAttribute[attributes.Length];
            attributes.CopyTo(temp, 0);
            int value = 0;
            // Only the first attribute is rewritten, and only when it parses as 6; any other
            // value, numeric or not, is kept.
            if (int.TryParse(temp[0].attValue, out value))
                if (value == 6)
                {
                    temp[0].attValue = "10";
                }
            return temp;
        }
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int colorId = attributes[0].GetIntValue();
            int level = attributes[1].GetIntValue();
            //-----look index-----
            ChangeView(artRoot.imgs, (x) => x == colorId);
            // GetComponentsInChildren includes the parent's own Image first, so element 0 is the
            // color image itself; inactive children are included too.
            Image[] phoneChilds = artRoot.imgs[colorId].GetComponentsInChildren<Image>(true);
            //----on special art----
            ChangeView(phoneChilds, (x) => x <= level);
            // Element 0 is the color image itself, so it stays visible whatever the predicate
            // gave.
            phoneChilds[0].gameObject.SetActive(true);
        }
    }

    public class ColorBlockChip : BaseChip
    {
        public override void Initialize()
        {
            base.Initialize();

            // Replays every stored attribute so the art matches the saved values right after
            // setup.
            for (int i = 0; i < attributes.Length; i++)
            {
                OnAttributeValueChanged(i, attributes[i].attValue);
            }
        }
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int colorId = attributes[0].GetIntValue();
            int power = attributes[1].GetIntValue();
            //-----look index-----
            ChangeView(artRoot.imgs, (x) => x == colorId);
            Image[] bottleChilds = artRoot.imgs[colorId].GetComponentsInChildren<Image>(true);
            //-----on special art-----
            ChangeView(bottleChilds, (x) => power >= x);
            bottleChilds[0].gameObject.SetActive(true);
        }
    }

    public class ColorBottleChip : BaseChip
    {
        public override XmlAddAttribute[] GetAttributesForSO()
        {
            XmlAddAttribute[] temp = new XmlAddAttribute[attributes.Length];
            attributes.CopyTo(temp, 0);
            // The first attribute is a comma-separated color list, and each entry equal to 6
            // becomes 10: "2,6,3" becomes "2,10,3". int.Parse throws on any non-numeric entry,
            // including an empty value.
            string[] attNums = temp[0].attValue.Split(',');
            string longstring = string.Empty;
            for (int i = 0; i < attNums.Length; i++)
            {
                int num = int.Parse(attNums[i]);
                if (num == 6)
                {
                    attNums[i] = "10";
                }
                longstring = longstring + attNums[i] + ",";
            }
            // Drops the trailing comma that the loop appends after every entry.
            temp[0].attValue = longstring.Remove(longstring.Length - 1);
            return temp;
        }
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            // Only the first attribute changes the art, and only its first listed color is shown.
            if (attIndex != 0) return;
            string[] values = value.Split(',');
            int colorId;
            if (int.TryParse(values[0], out colorId))
            {
                // Clamping keeps the index in 0..6, so imgs needs at least seven entries.
                colorId = Mathf.Clamp(colorId, 0, 6);

                for (int i = 0; i < artRoot.imgs.Length; i++)
                {
                    artRoot.imgs[i].gameObject.SetActive(false);
                }
                artRoot.imgs[colorId].gameObject.SetActive(true);
            }

        }
    }

    public class DiggerTargetChip : BaseChip
    {
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int directionNum = attributes[0].GetIntValue();
            int durabilityNum = attributes[1].GetIntValue();
            for (int i = 0; i < artRoot.imgs.Length; i++)
            {
                //-----look direction-----
                artRoot.imgs[i].gameObject.SetActive(directionNum - 1 == i);
                Image[] durabilityImgs = artRoot.imgs[i].GetComponentsInChildren<Image>(true);
                // j starts at 1 to skip element 0, the direction image itself, so only the overlay
                // whose index equals durability is shown: durability 2 shows child 2.
                for (int j = 1; j < durabilityImgs.Length; j++)
                {
                    //-----look durability--------
                    durabilityImgs[j].gameObject.SetActive(durabilityNum == j);
                }
            }
        }
    }
    public class FruitBoxChip : BaseChip
    {
        public override XmlAddAttribute[] GetAttributesForSO()
        {
            XmlAddAttribute[] temp = new XmlAddAttribute[attributes.Length];
            attributes.CopyTo(temp, 0);
            int value = 0;
            // For this chip the value turned into 10 is 7, not 6.
            if (int.TryParse(temp[0].attValue, out value))
                if (value == 7)
                {
                    temp[0].attValue = "10";
                }
            return temp;
        }
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int colorId = attributes[0].GetIntValue();
            //-----look index-----
            Image[] fruitChilds = artRoot.imgs[0].GetComponentsInChildren<Image>(true);
            //----on special art----
            ChangeView(fruitChilds, (x) => colorId == x - 1);
            fruitChilds[0].gameObject.SetActive(true);
        }
    }

    public class GrassSpawnerChip : BaseChip
    {

        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int m_Durability = attributes[0].GetIntValue();
            //----on special art----
            ChangeView(artRoot.imgs, (x) => m_Durability - 1 == x);
        }
    }

    public class GroundChip : BaseChip
    {
        int _groundLevel = 1;
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int m_Durability = attributes[0].GetIntValue();
            //-----Enable Sprite On Index---
            ChangeView(artRoot.imgs, (x) => m_Durability > x);
        }
    }

    public class MossChip : BaseChip
    {
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            int m_reGrow = attributes[1].GetIntValue();
            //-----look cooltime-----
            ChangeView(artRoot.imgs, (x) => x == m_reGrow);
            artRoot.imgs[0].gameObject.SetActive(true);
        }
    }

    internal class UmbrellaChip : BaseChip
    {
        public override XmlAddAttribute[] GetAttributesForSO()
        {
            XmlAddAttribute[] temp = new XmlAddAttribute[attributes.Length];
            attributes.CopyTo(temp, 0);
            int value = 0;
            if (int.TryParse(temp[0].attValue, out value))
                if (value == 6)
                {
                    temp[0].attValue = "10";
                }
            return temp;
        }
        public override void OnAttributeValueChanged(int attIndex, string value)
        {
            base.OnAttributeValueChanged(attIndex, value);
            // int.Parse throws on a non-numeric color or durability.
            int colorNum = int.Parse(attributes[0].attValue);
            int durabilityNum = int.Parse(attributes[1].attValue);
            int imgIndex = 0;
            // Durability above 1 uses images offset by 7: color 2 with durability 3 shows image 9,
            // and with durability 1 shows image 2.
            if (durabilityNum > 1) imgIndex = 7 + colorNum;
            else imgIndex = colorNum;
            ChangeView(artRoot.imgs, (x) => x == imgIndex);

        }
    }
}
