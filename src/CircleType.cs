/// <summary>
/// Numbered 0 to 2 in this order: UICircleMode parses these numbers.
/// </summary>
public enum CircleType {
	Small,
	Mid,
	Large
}
