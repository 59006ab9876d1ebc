using UnityEngine;

[System.Serializable]
public class movement : MonoBehaviour {
	public static float speedx = 10;
	public static float tempspeedx ;
	public movement(){}
	
	public void Start () {
		// speedx is static and would keep the last run's speed, so it is reset to 10 each run.
		speedx = 10;
		tempspeedx = speedx;
	}
	
	public void Update () {
		if(!baseObject.isgameover && !baseObject.isPause)
			transform.Translate(Vector3.left * Time.deltaTime * tempspeedx);
	}
}
