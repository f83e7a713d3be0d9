/*
 * Counts a minutes-and-seconds timer down each frame in a UI text, and shows the fail dialog once
 * both reach zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timerscript : MonoBehaviour {
	public float timeleft;
	public float min;
	public Text timer;
	public GameObject Level_fail_dialog;
	void Awake () {

	}
	void Start () {
		timer.text = min + ":" + timeleft;
	}
	void Update () {
		timeleft -= Time.deltaTime;
		// Below one second with minutes left, seconds wrap to 60, so 2:0.8 displays as 1:60.
		if(timeleft < 1 && min >=1){
			timer.text = min + ":" + Mathf.Round(timeleft);
			timeleft = 60;
			min--;
		}else if(timeleft<0.5f && min==0){
			timer.text = min + ":" + Mathf.Round(timeleft);
			Level_fail_dialog.SetActive (true);
			// The countdown stops at zero.
			timeleft = 0;
		}
		timer.text = min + ":" + Mathf.Round(timeleft);
		if(timeleft<=0.0f){
		}
	}
}
