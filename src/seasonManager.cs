/// <summary>
/// The month from the device clock, 0 for January.
/// </summary>
public class seasonManager : UniqueObject<seasonManager>{
	public enum SEASON{ SPRING, SUMMER, AUTUMN, WINTER };

	public int month;

	protected override void OnAwake(){
		month = System.DateTime.Now.Month - 1;
	}

	//3～5月が春、6～8月が夏、9～11月が秋、12～2月が冬
	public SEASON GetSeason(){
		return (SEASON)(((month + 10) % 12) / 3);
	}
}
