/// <summary>
/// UIDialog indexes its status sprites by this value, in this order.
/// </summary>
public enum DialogType {
	OK,
	Failed,
	Error,
	Unknown
}
