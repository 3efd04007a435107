/*
 * Building action that, if the building is not yet customizable, makes it customizable and grants
 * its default skin for free, both on start and on forced finish.
 */
namespace Assets.Scripts.Actions
{
	public class BuildingDefaultCustomizeAction : ScBuildingBase
	{
		public override void Start()
		{
			base.Start();
			CustomizeByDefault();
		}

		public override void ForceFinish()
		{
			base.ForceFinish();
			CustomizeByDefault();
		}

		private void CustomizeByDefault()
		{
			var b = Building;
			if (b != null && !b.IsCustomizable())
			{
				b.MakeCustomizeable();
				b.GetFreeCustomization(b.GetDefaultCustomizeSkin());
			}
		}

		private BuildingSkinOption GetDefaultCustomizeSkin()
		{
			return Building.GetDefaultCustomizeSkin();
		}
	}
}
