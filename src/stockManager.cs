/// <summary>
/// GetWeight returns the public weight field as set, with no computation.
/// </summary>
public class stockManager : UniqueObject<stockManager>{
	//在庫による重みの補正
	public int weight;

	public int GetWeight(){
		return weight;
	}
}
