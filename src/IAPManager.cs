/*
 * Shows the connection error dialog only by activating its object.
 */
using UnityEngine;

public class IAPManager : UniqueObject<IAPManager>{
	public GameObject refConnectErrorDialog;

	public void ShowConnectErrorDialog(){
		refConnectErrorDialog.SetActive(true);
	}
}
