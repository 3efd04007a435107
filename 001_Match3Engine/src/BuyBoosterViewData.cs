/*
 * How a booster sold before a level looks in its buy element: its title's text key and sheet, and
 * its picture.
 */
using System;

[Serializable]
public class BuyBoosterViewData
{
    public BoosterType type;
    public string localizationKey;
    public string sheetTitle;
    public AssetBundleSprite singleSprite = new AssetBundleSprite();
}
