/*
 * What a daily task asks the player to collect in match-3 levels: keys, moves (steps), tiles of a
 * colour, rockets, rainbows or ice creams. None is no goal (the tasks are done).
 */
namespace DailyTasks
{
	public enum DailyTasksGoals
	{
		None,
		Keys,
		Steps,
		RedTile,
		GreenTile,
		BlueTile,
		YellowTile,
		PinkTile,
		TurquoiseTile,
		LineRocket,
		LineRocketMix,
		FlyingRocket,
		Rainbow,
		IceCreamBox,
		DoubleIceCream,
		TrippleIceCream
	}
}
