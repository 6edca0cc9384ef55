/// <summary>
/// Opens dialogs by type and reports the open ones, newest last.
/// </summary>
public interface IDialogService
{
	void Open<T>(bool closeOpened) where T : BaseDialog;
	bool HasOpenedDialogs();
	BaseDialog GetLastDialog();
}
