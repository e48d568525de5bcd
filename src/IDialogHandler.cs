public interface IDialogHandler {
	void OnDialogShow(DialogType type);
}
