/*
 * Eating cycle states, where BetweenEating is zero and therefore the default.
 */
namespace Assets.Scripts.Core.Types {
	public enum EatState {
		BetweenEating,
		NeedEat,
		GetReward
	}
}
