/// <summary>
/// Opens the rank list panel with the panel to push; the mask flag defaults to false.
/// </summary>
public interface IRank
{
	void EnterRankLstPanel( PANEL_NAME _pushPanel, bool _needMask = false );
}
