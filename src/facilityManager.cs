/// <summary>
/// The shop's facilities. Built ones add room for customers and weight for the rarity they favour.
/// </summary>
public class facilityManager : UniqueObject<facilityManager>{

	[System.Serializable]
	public class Facility{
		public bool isBuild;
		public int customerAdd;		//増える客の枠
		public int addWeight;		//好きなレア度の客の重み
		public int rare;
	}

	public Facility[] facilityList;

	public int GetCustomerAdd(){
		int add = 0;
		foreach(Facility facility in facilityList){
			if(facility.isBuild){
				add += facility.customerAdd;
			}
		}
		return add;
	}

	public int AddCustomerWeight(int rare){
		int add = 0;
		foreach(Facility facility in facilityList){
			if(facility.isBuild && facility.rare == rare){
				add += facility.addWeight;
			}
		}
		return add;
	}

	public int GetBuildFacilityCount(){
		int cnt = 0;
		foreach(Facility facility in facilityList){
			if(facility.isBuild){
				cnt++;
			}
		}
		return cnt;
	}
}
