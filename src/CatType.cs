/// <summary>
/// Numbered 0 to 5 in this order: StageInfo and the modes parse these numbers.
/// </summary>
public enum CatType {
	NORMAL,
	COLOR,
	POSE_1,
	POSE_2,
	ANIMATION_TYPE_1,
	ANIMATION_TYPE_2
}
