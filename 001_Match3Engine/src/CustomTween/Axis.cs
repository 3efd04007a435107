/*
 * Tween axis choice, where X is zero and the default.
 */
namespace CustomTween {
    public enum Axis {
        X,
        Y
    }
}
