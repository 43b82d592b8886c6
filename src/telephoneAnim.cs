/*
 * Play shows the ringing object and, when a customer is chosen (not -1), adds that customer's
 * work.
 */
using UnityEngine;

public class telephoneAnim : MonoBehaviour{
	public GameObject refRinging;

	//電話が鳴って、仕事を頼む客が決まる
	public void Play(){
		refRinging.SetActive(true);

		int id = customerManager.instance.ChooseCustomer(true);
		if(id != -1){
			workManager.instance.AddWork(id);
		}
	}
}
