/*
 * Tracks collected picture-book entries in one flat isGet array that OnAwake sizes from bookSize,
 * so bookSize must be set before Awake. The counts and completion checks map each category's local
 * index through CategoryIndexToBookIndex, which skips past the earlier categories' blocks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The picture book. isGet holds every category in CATEGORY order; bookSize gives each one's size.
/// </summary>
public class bookManager : UniqueObject<bookManager>{
	public enum CATEGORY{ GOODS, GACHA, CUSTOMER, LETTER };

	public int[] bookSize = new int[4];

	public bool[] isGet;

	protected override void OnAwake(){
		int max = 0;
		foreach(int size in bookSize){
			max += size;
		}
		isGet = new bool[max];
	}

	public int CategoryIndexToBookIndex(CATEGORY category,int index){
		// With sizes {20, 10, 26, 12}, CUSTOMER index 3 becomes 20 + 10 + 3 = 33.
		for(int i = 0;i < (int)category;i++){
			index += bookSize[i];
		}
		return index;
	}

	public int GetMax(CATEGORY category){
		return bookSize[(int)category];
	}

	public int HowManyGet(CATEGORY category){
		int cnt = 0;
		for(int i = 0;i < GetMax(category);i++){
			if(isGet[CategoryIndexToBookIndex(category,i)]){
				cnt++;
			}
		}
		return cnt;
	}

	public bool isComplete(CATEGORY category){
		return HowManyGet(category) == GetMax(category);
	}

	public void debugFull(){
		for(int i = 0;i < isGet.Length;i++){
			isGet[i] = true;
		}
	}

	//まだ持っていないものから15個
	public void debugRandomFill(){
		List<int> notGet = new List<int>();
		for(int i = 0;i < isGet.Length;i++){
			if(!isGet[i]){
				notGet.Add(i);
			}
		}

		// Stops after 15 picks or when nothing is left; each index is removed once picked, so none
		// is picked twice.
		for(int i = 0;i < 15 && notGet.Count > 0;i++){
			int pick = Random.Range(0,notGet.Count);
			isGet[notGet[pick]] = true;
			notGet.RemoveAt(pick);
		}
	}
}
