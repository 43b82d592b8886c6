/*
 * Spawns a falling gacha ball with a random sprite and tilt, spins it, plays a drop sound and
 * destroys it when it lands.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DropGachaObj : MonoBehaviour {
	public Image refImage;
	public Sprite[] imageList = new Sprite[3];

	void Awake () {
		transform.GetChild(0).rotation = Quaternion.Euler(0, 0, Random.Range(-360f,360f));

		transform.localPosition = new Vector3(transform.localPosition.x,-20,transform.localPosition.z);


		// The random sprite's texture is cropped with the width and height of imageList[0]'s
		// texture, so all entries should share that size.
		refImage.sprite =  Sprite.Create(imageList[Random.Range(0,imageList.Length )].texture,new Rect(0,0,imageList[0].texture.width,imageList[0].texture.height),Vector2.zero);
	}

	void Start () {
		Invoke("PlayGachaBallSound",0.5f);

		// Spins the child by 360 degrees every 0.5 s, looping forever (-1) until the object is
		// destroyed.
		transform.GetChild(0).transform.DORotate(transform.GetChild(0).rotation.eulerAngles + new Vector3(0,0,360), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);

		// Falls to world y -640 over 0.5 s with an accelerating ease.
		transform.DOMove (new Vector3(transform.position.x,-640,transform.position.z),0.5f,false).SetEase (Ease.InQuint)
			.OnComplete (() => {
				Destroy(gameObject);
			});
	
	}

	void Update () {
	
	}

	private void PlayGachaBallSound(){
		SoundManager.instance.PlaySE(SoundData.SE.GATYA_DROP);
	}
}
