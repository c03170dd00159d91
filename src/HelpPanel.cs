/// <summary>
/// A panel that opens from NORMAL into the HELP state.
/// </summary>
public class HelpPanel : StatePanel {
	protected override int OpenState() {
		return master.HELP;
	}
}
