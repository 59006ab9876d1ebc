/*
 * Handles the player's trigger hits. A "gameover" tag saves the scores, sets isgameover so that
 * baseObject shows "GAME OVER", waits one second, loads the menu and calls the ad methods. A
 * "base" tag sets mainController.checkGround.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class characterCollision : MonoBehaviour {
	
	private baseObject baseObj;

	public void Start () {
		baseObj = (baseObject)GetComponent( typeof(baseObject) );
	}
	
	public void Update () {
	
	}
	
	public IEnumerator OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "gameover"){
			baseObject.maxScore = PlayerPrefs.GetInt("highscore");
			if(baseObject.totalscore > baseObject.maxScore)
				baseObject.maxScore = baseObject.totalscore;
			PlayerPrefs.SetInt("highscore", baseObject.maxScore);
			PlayerPrefs.SetInt("lastscoregain", baseObject.totalscore);
			baseObject.isgameover = true;
			// Because the method returns IEnumerator, Unity runs it as a coroutine, so this wait
			// does not stall the frame.
			yield return new WaitForSeconds(1);
			Application.LoadLevel("menu");
			Menu.admobObj.fullshow();
			Menu.admobObj.HandleInterstitialLoaded ();
		}
		if(other.gameObject.tag == "base"){
			mainController.checkGround = true;
		}
	}
}
