using UnityEngine;

/// <summary>
/// One customer in the shop. A withered (kare) one has turned into a tree, flower or grass.
/// </summary>
public class customer : MonoBehaviour{
	private int id;
	private BGManager.BG bg;
	private bool isKare;

	public void Init(int id){
		this.id = id;
	}

	public void SetRandomPositionAndBG(BGManager.BG bg){
		this.bg = bg;
		GameObject[] points = customerManager.instance.randomMovePointGrpObj1;
		transform.position = points[Random.Range(0,points.Length)].transform.position;
	}

	public int GetID(){
		return id;
	}

	public BGManager.BG GetBG(){
		return bg;
	}

	public bool IsKare(){
		return isKare;
	}

	public void SetKare(bool kare){
		isKare = kare;
		if(kare){
			id = customerManager.instance.ChangeID2kare(id);
		}
	}
}
