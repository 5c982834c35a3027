/// <summary>
/// Adds nothing to ShowAndHideController; Game uses it as the coin shop panel.
/// </summary>
public class CoinsPanelController : ShowAndHideController
{
}
