/// <summary>
/// Counts rainbow balls; AddRainbowBall raises the count by one each call.
/// </summary>
public class rainbowManager : UniqueObject<rainbowManager>{
	public int rainbowBall;

	public void AddRainbowBall(){
		rainbowBall++;
	}
}
