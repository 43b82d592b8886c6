using System.Collections.Generic;

/// <summary>
/// Works that customers are on, up to workMax at a time.
/// </summary>
public class workManager : UniqueObject<workManager>{
	public int workMax;

	public List<int> workList = new List<int>();	//仕事中の客ID

	public int finishBookWorkCount;
	public int bookRewardCount;

	public bool hasCustomerWork(int id){
		return workList.Contains(id);
	}

	public bool canEntryWork(){
		return workList.Count < workMax;
	}

	public void AddWork(int id){
		workList.Add(id);
	}

	public int GetFinishBookWorkCount(){
		return finishBookWorkCount;
	}

	public int GetBookRewardCount(){
		return bookRewardCount;
	}
}
