/*
 * Holds the KeyCode that a stand's player presses.
 */
using UnityEngine;

public class PlayerStand : MonoBehaviour {

	public KeyCode InputKey;
}
