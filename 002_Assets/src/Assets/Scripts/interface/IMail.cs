/// <summary>
/// Enters mail; by default the panel stays closed and the push panel is PANEL_NAME.INIT_PANEL.
/// </summary>
public interface IMail
{
	void EnterMail( bool _openMailPanel = false, PANEL_NAME _pushPanel = PANEL_NAME.INIT_PANEL );
}
