using UnityEngine;
/// <summary>
/// A panel that opens from one of MasterObject's states, NORMAL unless it says otherwise, and
/// closes back to it.
/// </summary>
public abstract class StatePanel : MonoBehaviour {
	protected MasterObject master;
	protected abstract int OpenState();
	protected virtual int BackState() {
		return master.NORMAL;
	}
	public virtual void ProAct() {
		master = FindObjectOfType<MasterObject>();
		if (master.STATE != BackState())
			return;
		master.STATE = OpenState();
		gameObject.SetActive(true);
	}
	public void DeAct() {
		master = FindObjectOfType<MasterObject>();
		master.STATE = BackState();
		gameObject.SetActive(false);
	}
}
