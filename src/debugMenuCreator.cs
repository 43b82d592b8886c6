/*
 * Fills the debug function list with labelled actions in debug builds, and hides Canvas-Debug in
 * other builds. Each entry pairs a Japanese caption with a parameterless method. Most of these
 * methods only forward to a game manager, such as adding money, starting fever mode or showing
 * ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class debugMenuCreator : MonoBehaviour {
	public GameObject refDebugFunctionContent;

	private void Awake(){
		if(Debug.isDebugBuild){
			//Canvas-Debugを持つObjectから処理を開始します
			//ノードの形を取得する
			GameObject canvas = GameObject.Find("Canvas-Debug");
			// Without Canvas-Debug nothing is registered and the list stays unchanged.
			if(canvas == null){
				Debug.Log("Canvas-Debugが存在しません！");
				return;
			}

			//メソッドを作っておく
			refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Clear();

			RegisterDebugFunctions();
		
		}
		else{
			//Debugビルド以外は十数回画面を触ると死ぬので消します
			GameObject canvasDebug = GameObject.Find("Canvas-Debug");
			if(canvasDebug == null){
				return;
			}

			// Non-debug builds deactivate the canvas and register nothing.
			canvasDebug.SetActive(false);
		}
	}

	//メインではない改造コードを入れる
	private void RegisterDebugFunctions(){
		// The functions are added in this order, one entry per call.
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"進行度の表示",
				ShowProgress
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"お金+10000",
				AddMoney
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"ガチャコイン+100",
				AddGacha
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"虹の玉+1",
				AddRainbow
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"5倍速モード",
				Timex5
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"おしごと+1",
				AddWork
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"客を枯れさせる",
				Change2Kare
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"レビュー誘導",
				ShowReview
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"図鑑を適当に15個埋める",
				zukanRandomFill
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"図鑑をフルゲット！",
				zukanFull
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"バナー表示",
				ShowBanner
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"インタースティシャル表示",
				ShowInterstitial
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"動画再生",
				PlayRewardMovie
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"フィーバーモード開始",
				GoFever
			)
		);
		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData
			(
				"ウルトラフィーバーモード開始",
				GoUltraFever
			)
		);



		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData(
			"ローカル通知",
			ResitLocalNotification
			)
		);

		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData(
			"ダイアログテスト",
			ShowDialog
			)
		);

		refDebugFunctionContent.GetComponent<DebugFunctionListCreator>().debugFunctions.Add
		(
			new DebugFunctionData(
			"オートプレイ(原則使用禁止!)",
			StartAutoPlay
			)
		);
	}

	public void BGMFade(){
		SoundManager.instance.ChangeBGMTest();
	}

	public void GoFever(){
		GameManager.instance.InitFeverMode(false);
	}

	public void GoUltraFever(){
		GameManager.instance.InitFeverMode(true);
	}

	/// <summary>
	/// Finds the TimeManager by object name and sets its game speed to the 5x mode.
	/// </summary>
	public void Timex5(){
		GameObject.Find("TimeManager").GetComponent<TimeManager>().gameSpeed = TimeManager.GameSpeed.ゲーム中の１秒を5秒;
	}

	/// <summary>
	/// Sets kare on every object tagged Customer that is currently active.
	/// </summary>
	void Change2Kare(){
		GameObject[] CusList = GameObject.FindGameObjectsWithTag("Customer");

		for(int i = 0 ; i < CusList.Length;i++){
			CusList[i].GetComponent<customer>().SetKare(true);
		}

	}

	void AddPlayCount(){
		GameManager.instance.AddPlayCount();
	}

	void zukanFull(){
		bookManager.instance.debugFull();
	}




	void zukanRandomFill(){
		bookManager.instance.debugRandomFill();
	}



	void ShowInterstitial(){
		AdInterstitialManager.instance.Show();
	}

	void ShowBanner(){
		// Calls Show by name through SendMessage on the object named AdMobManager.
		GameObject.Find("AdMobManager").SendMessage("Show");
	}

	void PlayRewardMovie(){

		GameObject.Find("AdRewardManager").SendMessage("Show");
	}

	void ResitLocalNotification(){
		GameManager.instance.debugLocalNotification();
	}


	void AddMoney(){
		GameManager.instance.AddMoney(10000);
	}

	void AddWork(){
		// The telephone animation plays only when workManager allows new work; otherwise the call
		// does nothing.
		if(workManager.instance.canEntryWork()){
			GameObject.Find("Game/telephonAnim").GetComponent<telephoneAnim>().Play();
		}

	}

	void AddGacha(){
		GameManager.instance.AddGachaCoin(100);
	}

	void AddRainbow(){
		rainbowManager.instance.AddRainbowBall();
	}

	void ShowReview(){
		GameManager.instance.ShowReview();
	}

	//関数名含めて内容がわからない状態になるので使用禁止
	void StartAutoPlay(){
		// Calls debugManager to start auto play, which opens its stats window.
		debugManager.instance.StartAutoPlay();
	}

	void ShowDialog(){
		GameObject.Find("IAPManager").GetComponent<IAPManager>().ShowConnectErrorDialog();
	}

	void ShowProgress(){
		debugManager.instance.DispStats();
	}
}
