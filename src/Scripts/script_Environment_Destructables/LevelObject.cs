/*
 * Plain record pairing an object with its saved world position and Euler rotation.
 */
using UnityEngine;

public class LevelObject
{
	public GameObject gameObject;
	public Vector3 orgPosition;
	public Vector3 orgRotation;
}
