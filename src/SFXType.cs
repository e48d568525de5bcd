public enum SFXType {
	Positive,
	Negative,
	Common,
	Select
}
