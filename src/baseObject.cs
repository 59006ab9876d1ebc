/*
 * Runs one play session: it spawns the background, the first road sections, the score text and the
 * pause and resume buttons, then each frame raises the score, scrolls the moving background and
 * shows either the score or "GAME OVER". Its static fields isgameover, isPause, istouchright and
 * totalscore are shared with mainController, movement and characterCollision, and it sets
 * movement.speedx and tempspeedx. When its collider enters a section tagged "patter", createnext
 * places a new section 70 units ahead and the section that was hit is destroyed. Escape saves the
 * high score and the last score in PlayerPrefs and loads the "menu" scene.
 */
using UnityEngine;

[System.Serializable]
public class baseObject : MonoBehaviour {
	
	private GameObject bg;
	private GameObject scoreOnScreenbg;
	public static bool isgameover;
	public static bool isPause;
	public static bool istouchright;
	private GameObject[] road;
	private GameObject bgMoving;
	private GameObject pause;
	private GameObject resume;
	/// <summary>
	/// Time of the last score increase; Update compares it with temptime.
	/// </summary>
	private float time;
	private float temptime;
	public static int totalscore;
	
	public TextMesh scoreText;
	private GameObject score;
	public static int maxScore;
	
	/// <summary>
	/// Number of sections laid out in Start; createnext also uses it to bound the random prefab
	/// index.
	/// </summary>
	public static int totalblocks = 3;
	public Vector3 temp;
	public int randomRoadblock;
	/// <summary>
	/// When bgMoving reaches this x it jumps back to 22, so the background scrolls without end.
	/// </summary>
	private int target = -20;
	
	private bool paused;
	
	public void Start(){
		Menu.admobObj.HandleAdLoaded ();
		Menu.admobObj.HandleInterstitialLoaded ();
		isgameover = false;
		isPause = false;
		totalscore = 0;
		// speedx is static and would keep the last run's speed, so it is reset to 10 once each run,
		// here and not in movement, whose Start runs again for every new section.
		movement.speedx = 10;
		movement.tempspeedx = movement.speedx;
		time = Time.time;
		bg = (GameObject) Instantiate (Resources.Load ("prefab/background"));
		bg.name = "bg";
		bg.transform.position = new Vector3(0,0,12.5f);
		bgMoving = (GameObject) Instantiate (Resources.Load ("prefab/backgroundmoving"));
			
		// Loads pattern_1 to pattern_3, placed 22.4 units apart in x: 1.28, 23.68 and 46.08.
		road = new GameObject[totalblocks];
		for(int i =0;i<totalblocks;i++)
			road[i] = (GameObject) Instantiate(Resources.Load("prefab/pattern_" + (i+1)), new Vector3(1.280892f+22.4f*i, -4.654525f, 5.957109f), Quaternion.identity);
		
		scoreOnScreenbg = (GameObject) Instantiate (Resources.Load ("prefab/scoreOnScreenbg"));
		scoreOnScreenbg.name = "scoreOnScreenbg";
		// frustumWidth and frustumHeight are static and are set in menuScript.Start, so this
		// layout keeps the values from the last time the menu ran.
		scoreOnScreenbg.transform.localPosition = new Vector3 (-menuScript.frustumWidth/0.926f,menuScript.frustumHeight/0.723f,5);
		
		score = (GameObject) Instantiate (Resources.Load ("prefab/scoreOnScreen"));
		score.name = "scoreOnScreen";
		score.active=false;
		scoreText = (TextMesh) score.GetComponent( typeof( TextMesh ) );
		
		
		pause = (GameObject) Instantiate(Resources.Load("prefab/pause"));
		pause.name = "pause";
		pause.transform.position = new Vector3(menuScript.frustumWidth*1.4f,menuScript.frustumHeight*1.3f,4);
		resume = (GameObject) Instantiate(Resources.Load("prefab/resume"));
		resume.name = "resume";
		// resume sits on the same spot as pause, so only one of the two is active at a time.
		resume.transform.position = new Vector3(menuScript.frustumWidth*1.4f,menuScript.frustumHeight*1.3f,4);
		resume.active = false;
	}
	
	public void OnTriggerEnter(Collider other) {
		Debug.Log ("(other.gameObject.tag====="+other.gameObject.tag);
		if(other.gameObject.tag == "patter"){
			if (!AdMobPlugin.bannerLoaded)
				Menu.admobObj.HandleAdLoaded ();
			// createnext offsets from temp, so temp must be set before it is called.
			temp = other.gameObject.transform.position;
			createnext(true);
			Destroy(other.gameObject);
		}
	}
	
	public void createnext(bool triggered){
		if(triggered){
			// Random.Range with int arguments excludes the upper bound, so below 150 points
			// pattern_1 to pattern_6 are picked, and from 150 points on pattern_1 to pattern_12.
			if(totalscore < 150)
				randomRoadblock = Random.Range(1, totalblocks + 4);
			else
				randomRoadblock = Random.Range(1, totalblocks + 10);
			// tempspeedx keeps the speed from before this step, and movement uses it. speedx rises
			// by 0.3 while it is below 15, so it tops out at about 15.1: 10 plus 17 steps.
			movement.tempspeedx = movement.speedx;
			if(movement.speedx < 15)
				movement.speedx+=0.3f;
			Instantiate(Resources.Load("prefab/pattern_" + randomRoadblock), new Vector3(temp.x + 70, temp.y, temp.z), Quaternion.identity);
			triggered = false;
		}
	}
	
	public void Update () {
		if(paused)
		{
			pause.active = false;
			resume.active = true;
			isPause = true;
			istouchright = true;
		}
		if(Input.GetMouseButtonDown(0))
			clickDown();
		if(Input.GetMouseButtonUp(0))
			clickUp();
		if(!isgameover && !isPause){
			temptime = Time.time;
			// Adds at most one point per frame and only after more than 0.1 s, which is about 10
			// points a second.
			if(temptime-time > 0.1f){
				totalscore++;
				time = Time.time;
			}
			// MoveTowards stops exactly at target without overshooting, so the equality test below
			// can succeed.
			float x = Mathf.MoveTowards(bgMoving.transform.position.x, target, Time.deltaTime*15);
			Vector3 position = bgMoving.transform.position;
			position.x = x;
			bgMoving.transform.position = position;
			if(bgMoving.transform.position.x == target){
				Vector3 wrapped = bgMoving.transform.position;
				wrapped.x = 22;
				bgMoving.transform.position = wrapped;
			}
		}
		if(isgameover){
			scoreOnScreenbg.active = false;
			scoreText.fontSize = 60;
			scoreText.text = "GAME OVER";
			score.transform.localPosition = new Vector3 (menuScript.frustumWidth/menuScript.frustumWidth,menuScript.frustumHeight/3.038f,0);
			scoreText.active = true;
		}
		else{
			scoreText.fontSize = 30;
			score.transform.localPosition = new Vector3 (-menuScript.frustumWidth/1.48f,menuScript.frustumHeight/1.10f,0);
			scoreText.text = "" + totalscore;
			scoreText.active = true;
		}
		// GetKey is true on every frame the key is held. The stored high score is replaced only by
		// a larger totalscore.
		if(Input.GetKey(KeyCode.Escape)){
			isgameover = false;
			isPause = false;
			maxScore = PlayerPrefs.GetInt("highscore");
			if(totalscore > maxScore)
				maxScore = totalscore;
			PlayerPrefs.SetInt("highscore", maxScore);
			PlayerPrefs.SetInt("lastscoregain", totalscore);
			Application.LoadLevel("menu");
		}
	}
	
	public void clickDown(){  
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray, out hit)){
			Debug.Log ("hit.collider.name "+hit.collider.name);
			// On press, only istouchright is set. mainController checks it before turning a
			// right-half touch into a crouch.
			if(hit.collider.name == "pause"){
				istouchright = true;
				Menu.admobObj.hideBanner ();
			}
			else if(hit.collider.name == "resume")
				istouchright = true;
		}
	}
	public void clickUp(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit)){
			if(hit.collider.name == "pause"){
				mainController.music.Pause();
				pause.active = false;
				resume.active = true;
				isPause = true;
				istouchright = true;
			}
			else if(hit.collider.name == "resume"){
				if(PlayerPrefs.GetInt("music") == 0)
					mainController.music.Play();
				pause.active = true;
				resume.active = false;
				isPause = false;
				istouchright = true;
				paused = false;
			}
			// Reset on every release that hits a collider, after either button has acted.
			istouchright = false;
		}
	}
	public void OnApplicationFocus(bool focusStatus) {
	paused = focusStatus;
	}
}
