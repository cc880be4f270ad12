/*
 * Keeps this object's collider enabled exactly while the component is enabled.
 */
using UnityEngine;

public class ToggleColliderOnEnable : MonoBehaviour
{
	void OnEnable() {
		collider.enabled = true;
	}

	void OnDisable() {
		collider.enabled = false;
	}
}
