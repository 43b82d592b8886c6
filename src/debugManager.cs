/*
 * Debug-build overlay and stats tracker. Update accumulates play time, refreshes the completion
 * texts for goods, gacha, customers, letters and book work, and records the play time at which
 * each first completed. Holding the pointer for 3 s toggles the debug button. During auto play it
 * also runs a 6 s action timer that canAutoAction checks and resetActionWait restarts. Save and
 * OnAwake keep play time and completion data in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class debugManager : UniqueObject<debugManager>{


	public GameObject debugButton;
	public GameObject debugText;

	public GameObject refErrorWindow;
	public GameObject refErrorText;
	public GameObject refErrorDescription;

	public GameObject refAutoPlayWindow;



	public Text refCaption;
	public Text refPlayTime;
	public Text refGoodsComp;
	public Text refGachaComp;
	public Text refCustomerComp;
	public Text refLetterComp;
	public Text refCustomerTap;
	public Text refBookWork;

	//オートプレイ中かどうか
	public bool isAutoPlay;
	private bool prevAutoPlay;

	//デバッグモードでのプレイ時間
	private double debugPlayTime;

	//各種動作のための時間
	public float autoActionTime;
	/// <summary>
	/// canAutoAction reports ready once autoActionTime has reached this many seconds.
	/// </summary>
	private const float autoActionWaitTime = 6.0f;

	//隠し画面への遷移
	public float holdTime;

	public string[] compTime = new string[5];

	/// <summary>
	/// Indices 0 to 4 are goods, gacha, customers, letters and book work, matching compTime.
	/// </summary>
	public bool[] isComp = new bool[5];


	/// <summary>
	/// Saved values are restored only in debug builds; otherwise play time starts from zero.
	/// </summary>
	protected override void OnAwake(){
		debugPlayTime = 0.0f;

		if(Debug.isDebugBuild){
			if(PlayerPrefs.HasKey("debugPlayTime")){
				debugPlayTime = double.Parse(PlayerPrefs.GetString("debugPlayTime"));
			}

			if(PlayerPrefs.HasKey("compTime0")){
				compTime[0] = PlayerPrefs.GetString("compTime0");
				compTime[1] = PlayerPrefs.GetString("compTime1");
				compTime[2] = PlayerPrefs.GetString("compTime2");
				compTime[3] = PlayerPrefs.GetString("compTime3");
				compTime[4] = PlayerPrefs.GetString("compTime4");
			}

			if(PlayerPrefs.HasKey("isComp0")){
				// Parses the strings Save writes from bool.ToString.
				isComp[0] = bool.Parse(PlayerPrefs.GetString("isComp0"));
				isComp[1] = bool.Parse(PlayerPrefs.GetString("isComp1"));
				isComp[2] = bool.Parse(PlayerPrefs.GetString("isComp2"));
				isComp[3] = bool.Parse(PlayerPrefs.GetString("isComp3"));
				isComp[4] = bool.Parse(PlayerPrefs.GetString("isComp4"));
			}
		}
	}

	void Update () {

		if(Input.GetMouseButton(0)){
			holdTime += Time.deltaTime;
		}
		else{
			holdTime = 0.0f;
		}

		//長押し判定
		if(holdTime >= 3.0f){
			// Resetting here means a continued hold toggles again only after another 3 s.
			holdTime = 0.0f;
			if(debugButton.activeSelf){
				debugButton.SetActive(false);
				debugText.SetActive(false);
			}
			else{
				debugButton.SetActive(true);
				debugText.SetActive(true);
			}
		}







		if(isAutoPlay){
			if(!prevAutoPlay){
				prevAutoPlay = true;
			}

			// The timer stops rising once it reaches the wait time, so it stays ready until
			// resetActionWait is called.
			if(autoActionTime < autoActionWaitTime){
				autoActionTime += Time.deltaTime;
			}
		}


		debugPlayTime += Time.deltaTime;

		// Fractions are truncated: 3725.9 s shows as 01:02:05.
		TimeSpan playTime = new TimeSpan(0,0,(int)debugPlayTime);

		refPlayTime.text = playTime.ToString();


		refGoodsComp.text = "売り物 : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.GOODS).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.GOODS).ToString() + " " + compTime[0];

		refGachaComp.text = "ガチャ : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.GACHA).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.GACHA).ToString() + " " + compTime[1];

		refCustomerComp.text = "客 : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.CUSTOMER).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.CUSTOMER).ToString() + " " + compTime[2];

		refLetterComp.text = "手紙 : " + bookManager.instance.HowManyGet(bookManager.CATEGORY.LETTER).ToString() + " / " + bookManager.instance.GetMax(bookManager.CATEGORY.LETTER).ToString() + " " + compTime[3];

		refCustomerTap.text = "客タップ数 : " + goodsManager.instance.GetTotalTouchCount().ToString();

		refBookWork.text = "図鑑お仕事数 : " + workManager.instance.GetFinishBookWorkCount().ToString() + " / " + workManager.instance.GetBookRewardCount().ToString() + "" + compTime[4];



		// Each time is recorded only on the first frame that its category is complete and then
		// never changes.
		if(!isComp[0]){
			if(bookManager.instance.isComplete(bookManager.CATEGORY.GOODS)){
				isComp[0] = true;
				compTime[0] = playTime.ToString();
			}
		}


		if(!isComp[1]){
			if(bookManager.instance.isComplete(bookManager.CATEGORY.GACHA)){
				isComp[1] = true;
				compTime[1] = playTime.ToString();
			}
		}

		if(!isComp[2]){
			if(bookManager.instance.isComplete(bookManager.CATEGORY.CUSTOMER)){
				isComp[2] = true;
				compTime[2] = playTime.ToString();
			}
		}

		if(!isComp[3]){
			if(bookManager.instance.isComplete(bookManager.CATEGORY.LETTER)){
				isComp[3] = true;
				compTime[3] = playTime.ToString();
			}
		}


		if(!isComp[4]){
			// Book work counts as complete when the number finished equals the reward count.
			if(workManager.instance.GetFinishBookWorkCount() == workManager.instance.GetBookRewardCount()){
				isComp[4] = true;
				compTime[4] = playTime.ToString();
			}
		}



	}


	public void StartAutoPlay(){
		isAutoPlay = true;
		refAutoPlayWindow.SetActive(true);
		refCaption.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the same window as auto play but stops auto play and hides the caption.
	/// </summary>
	public void DispStats(){
		refAutoPlayWindow.SetActive(true);
		isAutoPlay = false;
		refCaption.gameObject.SetActive(false);
	}

	/// <summary>
	/// Does nothing outside debug builds; isBreak also pauses the editor.
	/// </summary>
	public void DispError(string text,string description = null,bool isBreak = false){
		if(Debug.isDebugBuild){
			refErrorWindow.SetActive(true);
			refErrorText.SetActive(true);
			refErrorDescription.SetActive(true);
			refErrorText.GetComponent<Text>().text = text;
			refErrorDescription.GetComponent<Text>().text = description;

			if(isBreak){
				Debug.Break();
			}
		}
	}


	//実際に動作させていい時にはTrueを要求する
	public bool canAutoAction(){
		// Ready only in a debug build, with auto play on and the wait time elapsed.
		if(!Debug.isDebugBuild){
			return false;
		}

		if(!isAutoPlay){
			return false;
		}

		if(autoActionTime >= autoActionWaitTime){
			return true;
		}

		return false;
	}

	public void resetActionWait(){
		autoActionTime = 0;
	}

	/// <summary>
	/// Writes the keys OnAwake reads back, in any build.
	/// </summary>
	public void Save(){
		PlayerPrefs.SetString("debugPlayTime",debugPlayTime.ToString());
		PlayerPrefs.SetString("compTime0",compTime[0]);
		PlayerPrefs.SetString("compTime1",compTime[1]);
		PlayerPrefs.SetString("compTime2",compTime[2]);
		PlayerPrefs.SetString("compTime3",compTime[3]);
		PlayerPrefs.SetString("compTime4",compTime[4]);

		PlayerPrefs.SetString("isComp0",isComp[0].ToString());
		PlayerPrefs.SetString("isComp1",isComp[1].ToString());
		PlayerPrefs.SetString("isComp2",isComp[2].ToString());
		PlayerPrefs.SetString("isComp3",isComp[3].ToString());
		PlayerPrefs.SetString("isComp4",isComp[4].ToString());
	}

}
