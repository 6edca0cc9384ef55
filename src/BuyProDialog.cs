/// <summary>
/// Opened by Buy Pro. The purchase itself is ProManager's.
/// </summary>
public class BuyProDialog : BaseDialog
{
}
