public class OptionsPanel : StatePanel {
	protected override int OpenState() {
		return master.OPTIONS;
	}
	public override void ProAct() {
		master = FindObjectOfType<MasterObject>();
		// The toggles take the current flags before OPTIONS is entered, so MasterObject ignores
		// these changes.
		master.DontAllowTog.isOn = master.DontAllowDupes;
		master.AutoMoveTog.isOn = master.AutoMove;
		master.ShowAlreadyTog.isOn = master.ShowAlreadyOn;
		base.ProAct();
	}
}
