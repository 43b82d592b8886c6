/*
 * Toggles the referenced scroll view between shown and hidden on each call.
 */
using UnityEngine;

public class DebugMenuOnOff : MonoBehaviour {
	public GameObject refScrollView;
	public void OnToggle () {
		if (!refScrollView.activeSelf) {
			refScrollView.SetActive(true);
		} else {
			refScrollView.SetActive(false);
		}
	}
}
