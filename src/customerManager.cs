/*
 * Spawns and tracks customers. Init loads the customer master data once. ChooseCustomer builds a
 * weighted draw over the customers allowed this month, and Entry places the chosen one at a random
 * entry point, up to a cap. customerList holds the live customer objects and isEntry marks which
 * IDs have appeared. Save writes each live customer's ID, background and kare flag to PlayerPrefs,
 * and Load rebuilds the customers from those keys. Entry, ChooseCustomer, ChooseCustomerFake and
 * Count call Init if needed; the getters and Load rely on it having already run.
 */
using UnityEngine;
using System.Collections.Generic;


public class customerManager : UniqueObject<customerManager>{

	//CreateMoveType,MoveState,MoveTypeは総出分用意しないといけない


	[System.Serializable]
	public class CharaInfo{
		public CREATE_MOVE_TYPE createMoveType;
		public MOVE_TYPE moveType;
		public GO_OUT_MOVE_TYPE goOutMoveType;
		public KARE_MOVE_TYPE kareMoveType;

		public float createMoveSpeed;		//生成群にいる時間
		public float moveSpeed;		//グループ間の移動速度
		public float goOutMoveSpeed;	//出口に向かう移動速度
	};

	public enum CREATE_MOVE_TYPE{ A, B , C, D, E, F, G };
	public enum MOVE_STATE{ CREATE, MOVE, GO_OUT,KARERU };
	public enum MOVE_TYPE{A, B , C, D, E,F, G };
	public enum KARE_MOVE_TYPE{A, B , C , D , E};
	public enum GO_OUT_MOVE_TYPE{A, B , C, D, E,F, G };

	public GameObject customerBase;

	/// <summary>
	/// Entry and Load index this with Random.Range(0,4), which yields 0 to 3, so it needs at least
	/// four points.
	/// </summary>
	public GameObject[] randomEntryPoint = new GameObject[4];

	//最初にキャラがいるグループ
	public GameObject[] randomMovePointGrpObj1;

	//ゴールポイント前のグループ
	public GameObject[] randomMovePointGrpObj2;


	public GameObject[] randomGoOutPointObj;

	/// <summary>
	/// Entry's cap is checked against this count; objects leave the list only through SubEntryCount
	/// or Load's rebuild.
	/// </summary>
	public List<GameObject> customerList = new List<GameObject>();//現在の客

	public int entryMax;
	/// <summary>
	/// Init sets this to entryMax minus 10, and Entry adds the facility bonus on top.
	/// </summary>
	public int entryNowMax;
	/// <summary>
	/// Init indexes this by rarity minus one, so rarities must run 1 to 5; rare 3 takes
	/// rare2weight[2] as its base weight.
	/// </summary>
	public int[] rare2weight = new int[5];


	public CharaInfo[] charaInfoList;

	private Entity_customerParam customerParam;

	/// <summary>
	/// Guards Init so the master data is loaded and the base weights are set only once.
	/// </summary>
	private bool isInitialized = false;

	//どのお客様が出現済みか
	private bool[] isEntry;

	protected override void OnAwake(){
		Init();
	}

	/// <summary>
	/// Integer division drops the remainder: money 250 with coinValue 100 gives 2 coins.
	/// </summary>
	public int GetCreateCoinNum(int charID){
		int CoinValue = constantParam.instance.GetIntValue("coinValue");
		return customerParam.param[charID].money / CoinValue;
	}

	/// <summary>
	/// Passing false marks a call from the tree: the new customer then gets a random position and
	/// background.
	/// </summary>
	public void Entry(bool normalEntry = true){
		if(!isInitialized){
			Init();
		}

		//作成された客数が最大値以上であれば作成しない
		if(customerList.Count >= entryNowMax + facilityManager.instance.GetCustomerAdd()){
			return;
		}

		//ランダムで客を選択
		int customerID = ChooseCustomer();

		// Debug builds pause the editor when the draw returns -1.
		if(Debug.isDebugBuild){
			// Debug builds pause the editor when the draw returns -1.
			if(customerID == -1){
				Debug.Break();
			}
		}

		//出現できる客がいなければ作成しない
		if(customerID == -1){
			return;
		}

		//どの客が出現済みか管理用
		isEntry[customerID] = true;

		//客の生成
		GameObject chara = Instantiate(customerBase,randomEntryPoint[Random.Range(0,4)].transform.position + new Vector3(Camera.main.transform.position.x,0,0),Quaternion.identity);

		//親を設定する
		chara.transform.SetParent(GameObject.Find("Canvas-customer").transform);

		// The spawn point is offset by the main camera's x, so customers appear relative to the
		// current view. The customer is set up only after it has been parented under
		// Canvas-customer.
		chara.GetComponent<customer>().Init(customerID);

		//木の呼び出しの場合には背景を入れ替える
		if(!normalEntry){
			chara.GetComponent<customer>().SetRandomPositionAndBG(BGManager.instance.GetRandomBG());
		}



		//客のリストへ追加
		customerList.Add(chara);
	}

	/// <summary>
	/// Resets the shared RandomEntry table and fills it with every eligible customer, then draws
	/// one ID; -1 comes back when nothing was added. With fromWork set, customers that already have
	/// work or are not yet in the book are left out.
	/// </summary>
	public int ChooseCustomer(bool fromWork = false){
		if(!isInitialized){
			Init();
		}

		//重み付き乱数を初期化しておく
		RandomEntry.instance.Init();

		// Fever bonuses apply only to customers whose rarity is at least this level.
		int lv = constantParam.instance.GetIntValue("feverRareLevel");

		//全キャラ分の乱数を設定する(後はランダムで値が決まる)
		for(int i = 0;i < customerParam.param.Count;i++){
			bool canEntry = canEntryMonth(i);

			//仕事
			if(fromWork && canEntry){
				if(workManager.instance.hasCustomerWork(i)){
					canEntry = false;
				}
			}

			//図鑑に乗ってないやつは仕事に出ない
			if(fromWork && canEntry){
				if(!bookManager.instance.isGet[bookManager.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.CUSTOMER,i)]){
					canEntry = false;
				}
			}


			if(canEntry){
				int add = strategyManager.instance.GetCustomerAddWeight(i);


				//フィーバーモードなら補正を入れる
				if(GameManager.instance.feverMode != GameManager.FEVERMODE.NONE){

					if(customerParam.param[i].rare >= lv){
						switch(GameManager.instance.feverMode){
							case GameManager.FEVERMODE.NORMAL:
								add += constantParam.instance.GetIntValue("feverAddWeight");
								break;

							case GameManager.FEVERMODE.ULTRA:
								add += constantParam.instance.GetIntValue("ultraFeverAddWeight");
								break;
						}
					}
				}


				add += facilityManager.instance.AddCustomerWeight(customerParam.param[i].rare);

				add += stockManager.instance.GetWeight();

				// The weight is baseWeight plus the strategy, fever, facility-by-rarity and stock
				// additions; for example 10 + 2 + 5 + 3 + 0 gives 20.
				RandomEntry.instance.Add(i,customerParam.param[i].baseWeight + add);
			}
		}

		//次の客を決める
		return RandomEntry.instance.Get();
	}


	//PCで客判定する時用の関数（処理速度を上げる為だけの関数）
	public int ChooseCustomerFake(bool fromWork = false){
		// Uses the same eligibility test as ChooseCustomer but never touches RandomEntry. The
		// weight sums are computed and discarded, and it returns the number of eligible customers,
		// or -1 when there are none.
		int cnt = 0;

		if(!isInitialized){
			Init();
		}
		int lv = constantParam.instance.GetIntValue("feverRareLevel");

		//全キャラ分の乱数を設定する(後はランダムで値が決まる)
		for(int i = 0;i < customerParam.param.Count;i++){
			bool canEntry = canEntryMonth(i);

			//仕事
			if(fromWork && canEntry){
				if(workManager.instance.hasCustomerWork(i)){
					canEntry = false;
				}
			}

			//図鑑に乗ってないやつは仕事に出ない
			if(fromWork && canEntry){
				if(!bookManager.instance.isGet[bookManager.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.CUSTOMER,i)]){
					canEntry = false;
				}
			}


			if(canEntry){
				int add = strategyManager.instance.GetCustomerAddWeight(i);


				//フィーバーモードなら補正を入れる
				if(GameManager.instance.feverMode != GameManager.FEVERMODE.NONE){

					if(customerParam.param[i].rare >= lv){
						switch(GameManager.instance.feverMode){
							case GameManager.FEVERMODE.NORMAL:
								add += constantParam.instance.GetIntValue("feverAddWeight");
								break;

							case GameManager.FEVERMODE.ULTRA:
								add += constantParam.instance.GetIntValue("ultraFeverAddWeight");
								break;
						}
					}
				}


				add += facilityManager.instance.AddCustomerWeight(customerParam.param[i].rare);

				add += stockManager.instance.GetWeight();

				cnt++;
			}
		}

		if(cnt == 0){
			return -1;
		}

		//呼ばれた数だけ適当に数を返しておく
		return cnt;
	}


	/// <summary>
	/// OnAwake calls this, and the other public entry points call it lazily. The guard keeps base
	/// weights and isEntry from being reset twice.
	/// </summary>
	private void Init(){
		if(isInitialized){
			return;
		}

		//Resourcesからロード
		customerParam = Resources.Load("MasterData/customerParam") as Entity_customerParam;

		entryMax = constantParam.instance.GetIntValue("customerEntryMax");

		entryNowMax = entryMax - 10;

		isEntry = new bool[customerParam.param.Count];

		for(int i = 0;i < customerParam.param.Count;i++){
			// Overwrites the loaded baseWeight with the table value chosen by rarity.
			customerParam.param[i].baseWeight = rare2weight[customerParam.param[i].rare - 1];
		}

		for(int i = 0;i < customerParam.param.Count;i++){
			isEntry[i] = false;
		}

		isInitialized = true;
	}

	private bool canEntryMonth(int id){
		// A customer whose first three entryMonth values are all -1 may appear in any month.
		if(customerParam.param[id].entryMonth[0] == -1 && customerParam.param[id].entryMonth[1] == -1 && customerParam.param[id].entryMonth[2] == -1){
			return true;
		}
		for(int i = 0;i < customerParam.param[id].entryMonth.Length;i++){
			// Compared with month + 1, so seasonManager.month 0 matches an entryMonth value of 1.
			if(customerParam.param[id].entryMonth[i] == seasonManager.instance.month + 1){
				return true;
			}
		}
		return false;
	}


	public int Count(){
		if(!isInitialized){
			Init();
		}
		return customerParam.param.Count;
	}

	/// <summary>
	/// Set by Entry and Load; only Init clears it, so it stays true after the customer leaves.
	/// </summary>
	public bool isAlreadyEntry(int id){
		return isEntry[id];
	}

	public string GetName(int id){
		return customerParam.param[id].name;
	}

	public string GetWorkName(int id){
		return customerParam.param[id].workName;
	}

	public string GetDescription(int id){
		return customerParam.param[id].description;
	}

	public int GetRarity(int id){
		return customerParam.param[id].rare;
	}

	public int GetEntryMonth(int id,int index){
		return customerParam.param[id].entryMonth[index];
	}

	/// <summary>
	/// Only removes the object from the list; destroying the object is left to the caller.
	/// </summary>
	public void SubEntryCount(GameObject target){
		customerList.Remove(target);

		if(Debug.isDebugBuild){
			if(customerList.Count < 0){
				debugManager.instance.DispError("客数がおかしくなりました", "客の数がマイナスにいってます", true);
			}
		}
	}

	//木、花、草に変更する
	public int ChangeID2kare(int id){
		//重み付き乱数を初期化しておく
		RandomEntry.instance.Init();

		//3つの一段目の重みは１にしておく
		RandomEntry.instance.Add(0,1);
		// Candidates are IDs 0, 4 and 8 plus one ID chosen by season, all with weight 1, so none
		// is favoured.
		RandomEntry.instance.Add(4,1);
		RandomEntry.instance.Add(8,1);

		//今の季節によって枯れるのが変わる
		switch(seasonManager.instance.GetSeason()){
			case seasonManager.SEASON.SPRING:
				RandomEntry.instance.Add(17,1);
				break;
			case seasonManager.SEASON.SUMMER:
				RandomEntry.instance.Add(15,1);
				break;
			case seasonManager.SEASON.AUTUMN:
				RandomEntry.instance.Add(25,1);
				break;
			case seasonManager.SEASON.WINTER:
				RandomEntry.instance.Add(24,1);
				break;
		}

		// If the season matches no case, only the three fixed IDs are drawn from.
		return RandomEntry.instance.Get();
	}

	/// <summary>
	/// Keys are indexed from 0 to customerCount minus 1, and Load reads them back in the same
	/// order.
	/// </summary>
	public void Save(){
		PlayerPrefs.SetInt("customerCount",customerList.Count);

		for(int i = 0;i < customerList.Count;i++){
			int id = customerList[i].GetComponent<customer>().GetID();
			BGManager.BG bg = customerList[i].GetComponent<customer>().GetBG();
			bool iskare = customerList[i].GetComponent<customer>().IsKare();

			PlayerPrefs.SetInt("customerID" + i.ToString(),id);
			PlayerPrefs.SetInt("customerBG" + i.ToString(),(int)bg);
			// Stored as the string of a bool so Load can read it back with bool.Parse.
			PlayerPrefs.SetString("customerKare" + i.ToString(),iskare.ToString());
		}
	}

	public void Load(){

		// Seconds the app was away; combined below with the grace period and the kare advance
		// time.
		double sleepSec = TimeManager.instance.GetSleepSec();
		//文字通り30分の余裕
		double grace = 60 * 30;

		//枯れる事によるペナルティをなくす
		//木花の数だけ促進できる秒数
		double kareAdvanceTime = constantParam.instance.GetValue("kareAdvanceTime") * facilityManager.instance.GetBuildFacilityCount();

		// Without a saved count nothing changes. Otherwise the current customers are destroyed and
		// the list cleared before rebuilding, so none are duplicated.
		if(PlayerPrefs.HasKey("customerCount")){
			//既にいれば削除
			for(int i = 0;i < customerList.Count;i++){
				Destroy(customerList[i]);
			}

			customerList.Clear();

			//客の生成
			int customerCount = PlayerPrefs.GetInt("customerCount");
			for(int i = 0;i < customerCount;i++){
				int id = PlayerPrefs.GetInt("customerID" + i.ToString());

				BGManager.BG bg = (BGManager.BG)PlayerPrefs.GetInt("customerBG" + i.ToString());


				// Needs isEntry to be allocated by Init; Load itself does not call Init.
				isEntry[id] = true;

				GameObject chara = Instantiate(customerBase,randomEntryPoint[Random.Range(0,4)].transform.position + new Vector3(Camera.main.transform.position.x,0,0),Quaternion.identity);

				//親を設定する
				chara.transform.SetParent(GameObject.Find("Canvas-customer").transform);

				chara.GetComponent<customer>().Init(id);
				// The saved background replaces the one the customer gets at the random entry
				// point.
				chara.GetComponent<customer>().SetRandomPositionAndBG(bg);

				customerList.Add(chara);

				// A customer saved as kare, or any customer after an absence of at least grace +
				// kareAdvanceTime (e.g. 1800 + 1800 = 3600 s), gets SetKare(true).
				bool isNotKare = true;
				if(bool.Parse(PlayerPrefs.GetString("customerKare" + i.ToString()))){
					isNotKare = false;
				}

				//アプリ起動から開始が終了までの時間が大きい場合には普通になる
				if(sleepSec >= grace + kareAdvanceTime || !isNotKare){
					chara.GetComponent<customer>().SetKare(true);
				}
			}
		}
	}
}
