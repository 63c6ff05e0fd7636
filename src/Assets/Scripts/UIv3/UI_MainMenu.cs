/*
 * Holds the game-end message label, which the scene puts on the game-over panel.
 */
using UnityEngine;

public class UI_MainMenu : MonoBehaviour {
	public UILabel lblGameEnd;
}
