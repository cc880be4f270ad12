/*
 * A click sets UIController's shared game state to newState.
 */
using UnityEngine;

public class ChangeStateOnClick : MonoBehaviour {
	
	public UIController.GameState newState;
	
	void OnClick () {
		UIController.instance.cState = newState;

	}
}
