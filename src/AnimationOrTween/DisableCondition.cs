/*
 * Signs match Direction: disable after reverse is -1, after forward 1.
 */
namespace AnimationOrTween {
	public enum DisableCondition {
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
