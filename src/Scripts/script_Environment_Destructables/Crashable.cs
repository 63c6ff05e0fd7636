/*
 * Carries a public isCrashed flag for other scripts to set and read; it has no behavior of its
 * own.
 */
using UnityEngine;

public class Crashable : MonoBehaviour
{
	public bool isCrashed;
}
