using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Master data of the customers (Resources/MasterData/customerParam). The index in param is the
/// customer ID.
/// </summary>
public class Entity_customerParam : ScriptableObject{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param{
		public string name;
		public string workName;
		public string description;
		public int rare;			//1～5
		public int money;
		public int baseWeight;
		public int[] entryMonth = new int[3];	//来る月(1～12)、-1,-1,-1はいつでも
	}
}
