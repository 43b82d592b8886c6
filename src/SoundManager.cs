/*
 * Plays effects by their SoundData.SE index into seList and steps the BGM through bgmList.
 */
using UnityEngine;

public class SoundManager : UniqueObject<SoundManager>{
	public AudioSource refSE;
	public AudioSource refBGM;

	public AudioClip[] seList;
	public AudioClip[] bgmList;

	private int bgmIndex;

	public void PlaySE(SoundData.SE se){
		refSE.PlayOneShot(seList[(int)se]);
	}

	//次のBGMに切り替える
	public void ChangeBGMTest(){
		// From the initial 0, the first call plays index 1.
		bgmIndex = (bgmIndex + 1) % bgmList.Length;
		refBGM.clip = bgmList[bgmIndex];
		refBGM.Play();
	}
}
