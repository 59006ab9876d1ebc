/*
 * Slides its object left each frame at tempspeedx while the game is neither over nor paused.
 */
using UnityEngine;

[System.Serializable]
public class movement : MonoBehaviour {
	public static float speedx = 10;
	public static float tempspeedx ;
	
	public void Update () {
		if(!baseObject.isgameover && !baseObject.isPause)
			transform.Translate(Vector3.left * Time.deltaTime * tempspeedx);
	}
}
