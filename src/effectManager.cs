/*
 * Instantiates effect prefabs by type at a position under the manager's parent.
 */
using UnityEngine;

public class effectManager : UniqueObject<effectManager> {

	public GameObject[] effectList = new GameObject[10];

	void Start () {
	
	}
	
	void Update () {
	
	}

	protected override void OnAwake(){
	}

	public void Create(TYPE type,Vector3 pos){
		Instantiate (effectList [(int)type], pos, Quaternion.identity, transform.parent.gameObject.transform);
	
	}

	public enum TYPE{
		/// <summary>
		/// Enum values index effectList: FACILITY_BUILD is 0 and GRATS is 1.
		/// </summary>
		FACILITY_BUILD = 0,
		GRATS,
	};
}
