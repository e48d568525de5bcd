/// <summary>
/// Numbered 0 to 4 in this order: StageInfo.RandGameType parses these numbers.
/// </summary>
public enum GameType {
	StaticGrid,
	MotionGrid,
	Gravity,
	CirclePath,
	Spotlight
}
