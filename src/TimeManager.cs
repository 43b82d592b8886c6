using System;
using UnityEngine;

public class TimeManager : UniqueObject<TimeManager>{
	public enum GameSpeed{ 通常, ゲーム中の１秒を5秒 };

	public GameSpeed gameSpeed;

	void Update(){
		Time.timeScale = (gameSpeed == GameSpeed.ゲーム中の１秒を5秒) ? 5.0f : 1.0f;
	}

	//中断、終了した時刻を保存する
	public void Save(){
		PlayerPrefs.SetString("sleepTime",DateTime.Now.ToString("o"));
	}

	/// <summary>
	/// Seconds since the time saved at the last pause or quit, 0 when none was saved.
	/// </summary>
	public double GetSleepSec(){
		if(!PlayerPrefs.HasKey("sleepTime")){
			return 0;
		}
		return (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("sleepTime"))).TotalSeconds;
	}
}
