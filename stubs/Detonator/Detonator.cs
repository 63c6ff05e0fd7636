// Stand-in for the Detonator explosion package (an Asset Store package, not on any registry here):
// no effect is drawn, the log says where it went off.
using UnityEngine;

public class Detonator : MonoBehaviour {
	public void Explode() { Debug.Log("Detonator: explosion at " + transform.position); }
}
