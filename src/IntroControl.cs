/*
 * Starting the game shows the background image, logs an analytics event marking every listed
 * episode as "wait", then runs two coroutines side by side: one fades the image in and the other
 * loads the next scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class IntroControl : MonoBehaviour {
	//Titled in editor
	public GameObject start_bg;	

	//Asynch handle for loading scene after a menu option is chosen	
	AsyncOperation async;

	
	public void StartGame(){
		// Double check no input-based restart
		Input.ResetInputAxes();
		start_bg.SetActive(true);
		episodeStart ();
		StartCoroutine("IEStartFadeOut");
		StartCoroutine("LoadScene");
	}

	void episodeStart(){
		string eventName = "episode";
		var parameters = new Dictionary <string, object>();
		parameters.Add("intro", "wait");
		parameters.Add("hoko", "wait");
		parameters.Add("noah", "wait");
		parameters.Add("ruby", "wait");
		parameters.Add("luke", "wait");
		parameters.Add("mia", "wait");
		parameters.Add("ending", "wait");
		Analytics.CustomEvent(eventName, parameters);

	}

	IEnumerator IEStartFadeOut() {
		Color color = start_bg.GetComponent<Image> ().color;
		Debug.Log (color);
		// Alpha rises by 0.1 per frame, so from 0 the image is opaque after about ten frames, well
		// before the load starts.
		while(color.a < 1f) {
			color.a = color.a + 0.1f;
			start_bg.GetComponent<Image> ().color = color;
			Debug.Log (color);
			yield return new WaitForEndOfFrame();
		}
		Debug.Log ("Fadeout complete");
	}

	IEnumerator LoadScene() {
		// The three-second delay gives the fade time to finish before the scene switches.
		yield return new WaitForSeconds(3);
		async = Application.LoadLevelAsync("MovementScene");
		while (!async.isDone) {
			yield return null;
		}
	}

}
