using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Master data of the game's constants (Resources/MasterData/constantParam), read by key.
/// </summary>
public class constantParam : ScriptableObject{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param{
		public string key;
		public float value;
	}

	//Resourcesが一つだけ持っている
	public static constantParam instance{
		get{
			return Resources.Load("MasterData/constantParam") as constantParam;
		}
	}

	public float GetValue(string key){
		return param.Find(p => p.key == key).value;
	}

	public int GetIntValue(string key){
		return (int)GetValue(key);
	}
}
