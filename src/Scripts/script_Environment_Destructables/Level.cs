/*
 * Records the starting pose of each direct child at Awake and can later put every recorded child
 * back. storeLevelObjects fills the list with LevelObject records, and setInfo copies the list's
 * size into levelObjectsCount. resetLevelObjects reads those records to reactivate each child,
 * stop its rigidbody and restore its position and rotation.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour
{
	public ArrayList levelObjectList;
	public int levelObjectsCount;

	private void Awake ()
	{
		levelObjectList = new ArrayList ();
		storeLevelObjects ();
		setInfo ();
	}

	private void storeLevelObjects ()
	{

		// Iterating a Transform visits direct children only, so grandchildren and children added
		// after Awake are never recorded or reset.
		foreach (Transform t in transform) {
			LevelObject lObject = new LevelObject ();
			lObject.gameObject = t.gameObject;
			lObject.orgPosition = new Vector3 (t.transform.position.x, t.transform.position.y, t.transform.position.z);
			lObject.orgRotation = new Vector3 (t.transform.rotation.eulerAngles.x, t.transform.rotation.eulerAngles.y, t.transform.rotation.eulerAngles.z);

			addLevelObject (lObject);
		}

	}

	private void addLevelObject (LevelObject lo)
	{
		levelObjectList.Add (lo);
	}

	public void resetLevelObjects ()
	{
		foreach (LevelObject lo in levelObjectList) {
			lo.gameObject.SetActive (true);
			if (lo.gameObject.rigidbody != null) {
				lo.gameObject.rigidbody.velocity = Vector3.zero;
				lo.gameObject.rigidbody.angularVelocity = Vector3.zero;
			}
			lo.gameObject.transform.position = new Vector3 (lo.orgPosition.x, lo.orgPosition.y, lo.orgPosition.z);
			lo.gameObject.transform.rotation = Quaternion.Euler (lo.orgRotation.x, lo.orgRotation.y, lo.orgRotation.z);

		}
	}

	private void setInfo ()
	{
		levelObjectsCount = levelObjectList.Count;
	}
}
