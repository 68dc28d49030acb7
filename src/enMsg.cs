/// <summary>
/// Message ids of the menu screens' touch events.
/// </summary>
public enum enMsg
{
	// Sent every frame while the button is held, by ManageMap and RecvTouch.
	MSG_CLICK1=1
}
