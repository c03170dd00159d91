/// <summary>
/// Asks before the saved solved marks are cleared. It opens from OPTIONS and goes back there.
/// </summary>
public class ConfirmReset : StatePanel {
	protected override int OpenState() {
		return master.CONFIRM_RESET;
	}
	protected override int BackState() {
		return master.OPTIONS;
	}
	public void Yes() {
		FindObjectOfType<PrefManager>().ClearSolveds();
		DeAct();
	}
}
