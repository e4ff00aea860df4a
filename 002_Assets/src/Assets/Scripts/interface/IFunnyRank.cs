/// <summary>
/// Opens the FunnyRank list panel with the panel to push; the mask flag defaults to false.
/// </summary>
public interface IFunnyRank
{
	void EnterFunnyRankLstPanel( PANEL_NAME _pushPanel, bool _needMask = false );
}
