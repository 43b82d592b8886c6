/*
 * Picks one of three backgrounds uniformly; the int Range excludes 3.
 */
using UnityEngine;

public class BGManager : UniqueObject<BGManager>{
	public enum BG{ SHOP, PARK, STATION };

	public BG GetRandomBG(){
		return (BG)Random.Range(0,System.Enum.GetValues(typeof(BG)).Length);
	}
}
