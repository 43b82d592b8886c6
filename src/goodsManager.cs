/// <summary>
/// GetTotalTouchCount returns the public field as stored, with no computation.
/// </summary>
public class goodsManager : UniqueObject<goodsManager>{
	public int totalTouchCount;

	public int GetTotalTouchCount(){
		return totalTouchCount;
	}
}
