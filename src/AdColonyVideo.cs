/*
 * Checks connectivity by requesting a web page, then either shows an AdColony video ad or falls
 * back to loading scene 0.
 */
using UnityEngine;
using System.Collections;
	    
public class AdColonyVideo : MonoBehaviour {
	
	private bool hasInternet;
	private int timer;

	public void Awake ( ) {
		// Registered in Awake, before Start, so that a finished video, shown or not, loads scene
		// 0.
		AdColony.OnVideoFinished = OnVideoFinished;	   
	}
	
	private void Start() {
		
		timer = 0;
		hasInternet = true;
		StartCoroutine (checkInternet ());
	}

	private void Update () {
		timer ++;
		// Counts frames, not seconds: unless a successful request has cleared hasInternet by then,
		// scene 0 loads on the 161st frame.
		if (timer > 160) {
						if (hasInternet) {
								Application.LoadLevel (0);
						}
				}
	}
	
	public IEnumerator checkInternet()
	{
		WWW www = new WWW("https://www.google.com");
		int retryURL = 0;
		int maxRetryURL = 1;
		yield return www;
		// With maxRetryURL at 1 the loop runs once; on an error it waits DeathTime seconds, then
		// loads scene 0.
		while(retryURL < maxRetryURL) {
			if(www.error != null) {
				if(retryURL == maxRetryURL -1) {
					yield return new WaitForSeconds(PlayerPrefs.GetFloat("DeathTime"));
					Application.LoadLevel(0);
				}
			}else {
				hasInternet = false;
				retryURL = maxRetryURL;
				yield return new WaitForSeconds(PlayerPrefs.GetFloat("DeathTime"));
				try{
					PlayAVideo("YOUR_ADCOLONY_ZONE_ID");
				}catch {
					Application.LoadLevel(0);
				}
			}	
			retryURL++;
		}
	}

	void OnVideoFinished ( bool ad_was_shown ) {
		Debug.Log ( "On Video Finished" );
		Application.LoadLevel (0);
	}

	public void PlayAVideo(string zoneID) {
		if (AdColony.IsVideoAvailable (zoneID)) {
			Debug.Log ( "Play AdColony Video" );
			AdColony.ShowVideoAd (zoneID);
		} else {
			Debug.Log ( "Video Not Available" );
			Application.LoadLevel (0);
		}
	}
}
