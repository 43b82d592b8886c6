using UnityEngine;

/// <summary>
/// Runs the shop: restores the customers at start, lets one in at the interval of the master data,
/// and saves customers, debug stats and the time on pause and quit.
/// </summary>
public class GameManager : UniqueObject<GameManager>{
	public enum FEVERMODE{ NONE, NORMAL, ULTRA };

	public FEVERMODE feverMode;

	public int money;
	public int gachaCoin;
	public int playCount;

	public GameObject refReviewDialog;
	public Pririmex.LocalNotification refLocalNotification;

	private float entryTime;

	void Start(){
		customerManager.instance.Load();
	}

	void Update(){
		entryTime += Time.deltaTime;
		if(entryTime >= constantParam.instance.GetValue("customerEntryInterval")){
			entryTime = 0.0f;
			customerManager.instance.Entry();
		}
	}

	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			Save();
		}
	}

	void OnApplicationQuit(){
		Save();
	}

	private void Save(){
		customerManager.instance.Save();
		debugManager.instance.Save();
		TimeManager.instance.Save();
	}

	public void InitFeverMode(bool isUltra){
		feverMode = isUltra ? FEVERMODE.ULTRA : FEVERMODE.NORMAL;
	}

	public void AddMoney(int add){
		money += add;
	}

	public void AddGachaCoin(int add){
		gachaCoin += add;
	}

	public void AddPlayCount(){
		playCount++;
	}

	//レビューのお願いを出す
	public void ShowReview(){
		refReviewDialog.SetActive(true);
	}

	//10秒後に通知を出す
	public void debugLocalNotification(){
		refLocalNotification.addLocalNotification("通知のテストです",0,10);
	}
}
