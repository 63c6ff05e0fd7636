/*
 * Road segment holding three anchor transforms and three groups of optional decorations. Start
 * hides every decoration, and each randomize method hides its own group again before showing
 * random members of it.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
	public Transform endPoint;
	public Transform startPoint;
	public Transform creationPoint;

	//  CUSTOM STUFF
	public GameObject[] randomSigns;
	public GameObject[] randomStructures;
	public GameObject[] randomExtras;

	private void Start ()
	{
		setActiveRandomAll (false);
	}

	public void setActiveRandomAll (bool active)
	{
		setActiveRandomSigns (active);
		setActiveRandomStructures (active);
		setActiveRandomExtras (active);
	}

	//  SIGN
	private void setActiveRandomSigns (bool active)
	{
		foreach (GameObject go in randomSigns) {
			go.SetActive (active);
		}
	}

	//  FROM 01 SCENE
	private void setActiveRandomStructures (bool active)
	{
		foreach (GameObject go in randomStructures) {
			go.SetActive (active);
		}
	}

	private void setActiveRandomExtras (bool active)
	{
		foreach (GameObject go in randomExtras) {
			go.SetActive (active);
		}
	}

	/// <summary>
	/// Draws amount indices with replacement, so the same sign can be picked twice and fewer than
	/// amount end up visible; an amount of 0 leaves the whole group hidden.
	/// </summary>
	public void randomizeSign (int amount)
	{
		setActiveRandomSigns (false);
		for (int i = 0; i < amount; i++) {
			int r = Random.Range (0, randomSigns.Length);
			randomSigns [r].SetActive (true);
		}
	}

	public void randomizeStructure (int amount)
	{
		setActiveRandomStructures (false);
		for (int i = 0; i < amount; i++) {
			int r = Random.Range (0, randomStructures.Length);
			randomStructures [r].SetActive (true);
		}
	}

	public void randomizeExtra (int amount)
	{
		setActiveRandomExtras (false);
		for (int i = 0; i < amount; i++) {
			int r = Random.Range (0, randomExtras.Length);
			randomExtras [r].SetActive (true);

		}
	}
}
