using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weighted draw: Get returns an added ID with chance weight / total weight, or -1 when the total
/// is 0.
/// </summary>
public class RandomEntry{
	public static readonly RandomEntry instance = new RandomEntry();

	private List<int> idList = new List<int>();
	private List<int> weightList = new List<int>();
	private int totalWeight;

	public void Init(){
		idList.Clear();
		weightList.Clear();
		totalWeight = 0;
	}

	public void Add(int id,int weight){
		idList.Add(id);
		weightList.Add(weight);
		totalWeight += weight;
	}

	public int Get(){
		if(totalWeight <= 0){
			return -1;
		}

		int value = Random.Range(0,totalWeight);
		for(int i = 0;i < idList.Count;i++){
			if(value < weightList[i]){
				return idList[i];
			}
			value -= weightList[i];
		}
		return -1;
	}
}
