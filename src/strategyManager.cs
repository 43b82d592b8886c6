/// <summary>
/// GetCustomerAddWeight reads customerAddWeight by customer ID; an ID outside the array throws.
/// </summary>
public class strategyManager : UniqueObject<strategyManager>{
	//客IDごとの重みの補正
	public int[] customerAddWeight;

	public int GetCustomerAddWeight(int id){
		return customerAddWeight[id];
	}
}
