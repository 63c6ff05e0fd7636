/*
 * Tags a pop-up with its type and gives the (1, 1, 1) scale it grows back to when shown.
 */
using UnityEngine;

public class ScreenPopUp : MonoBehaviour
{
	public ScreenPopUpManager.ScreenPopUps type;
	
	//Original Scale
	private Vector3 originalScale = new Vector3(1,1,1);

	public Vector3 getOriginalScale(){ return originalScale; }
}
