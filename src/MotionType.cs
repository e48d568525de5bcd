/// <summary>
/// MovableCat parses 0 or 1, so Rotate and Scale come first.
/// </summary>
public enum MotionType {
	Rotate,
	Scale
}
