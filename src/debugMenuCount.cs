/*
 * Shows the popup and menu open counts each frame, in debug builds only.
 */
using UnityEngine;
using UnityEngine.UI;


public class debugMenuCount : MonoBehaviour {
	public Text text;

	private void Awake(){
		// Outside debug builds the object is disabled.
		if(!Debug.isDebugBuild){
			gameObject.SetActive(false);
		}
	}

	private void Start () {
	
	}
	
	private void Update () {
		text.text = "POP : " + menuStatusManager.instance.popupOpenCount.ToString() + " MENU : " + menuStatusManager.instance.menuOpenCount.ToString();
	}
}
