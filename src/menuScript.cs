/*
 * Builds the main menu. It computes the visible width and height at distance 5 from the camera,
 * which baseObject later uses for layout. It gives the "highscore", "lastscoregain" and "music"
 * keys a default of 0, then spawns the menu objects and shows the stored scores. Clicks are
 * matched by the collider name a raycast hits: press gives sound and visual feedback and release
 * performs the action. The first press of play shows the tutorial once, and later presses load
 * "newScene". The "music" key is 0 for sound on and 1 for off, and both scenes read it before
 * playing audio.
 */
using UnityEngine;

[System.Serializable]
public class menuScript : MonoBehaviour {
	
	private GameObject bg;
	private GameObject playbg;
	private GameObject play;
	private GameObject music;
	private GameObject musicOff;
	private GameObject about;
	private GameObject exitbg;
	private GameObject exitYes;
	private GameObject exitNo;
	private GameObject tutorial;
	
	private GameObject highScorebg;
	private GameObject lastScorebg;
	private GameObject highScore;
	private GameObject lastScore;
	
	private TextMesh highScoreText;
	private TextMesh lastScoreText;
	
	private int Mscore;
	private int Lscore;
	
	private int quiteCount;
	private float exitTime;
	public GUISkin uiskin;
	
	/// <summary>
	/// Camera distance used for the frustum size. Objects placed at z 5 sit on that plane.
	/// </summary>
	private float distance = 5;
	public static float frustumWidth;
	public static float frustumHeight;
	
	
	public void Start () {
		Menu.admobObj.requesntBanner();
		Menu.admobObj.HandleInterstitialLoaded ();
		Menu.admobObj.HandleAdLoaded ();
		// Height equals 2·d·tan(fov/2). With a 60° field of view this gives 2·5·0.577, about 5.77;
		// at a 16:9 aspect the width is about 10.26.
		frustumHeight = 2.0f * distance * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		frustumWidth = frustumHeight * camera.aspect;
		
		// Stores 0 on first run, so the scores shown and later compared in baseObject start from
		// zero.
		if(!PlayerPrefs.HasKey("highscore"))
			PlayerPrefs.SetInt("highscore", 0);
		Mscore = PlayerPrefs.GetInt("highscore");
		if(!PlayerPrefs.HasKey("lastscoregain"))
			PlayerPrefs.SetInt("lastscoregain", 0);
		Lscore = PlayerPrefs.GetInt("lastscoregain");
		
		bg = (GameObject) Instantiate (Resources.Load ("prefab/background"));
		bg.name = "bg";
		bg.transform.position = new Vector3(0,0,10);

		tutorial = (GameObject) Instantiate (Resources.Load ("prefab/menu/tutorial"));
		tutorial.name = "tutorial";
		tutorial.transform.position = new Vector3 (0, 0, 10);
		// Scales the tutorial with the frustum so it fills the view at any aspect ratio.
		tutorial.transform.localScale = new Vector3(frustumWidth/2.4f,1,frustumHeight/2.749f);
		tutorial.active=false;
		
		playbg = (GameObject) Instantiate (Resources.Load ("prefab/menu/playbg"));
		playbg.name = "playbg";
		playbg.transform.position = new Vector3(0,0,10);
		play = (GameObject) Instantiate (Resources.Load ("prefab/menu/play"));
		play.name = "play";
		play.transform.position = new Vector3 (0, 0, 10);
		music = (GameObject) Instantiate (Resources.Load ("prefab/menu/music"));
		music.name = "music";
		music.transform.position = new Vector3 (-frustumWidth*1.247f,frustumHeight*0.485f,5);
		music.active=false;
		musicOff = (GameObject) Instantiate (Resources.Load ("prefab/menu/musicOff"));
		musicOff.name = "musicOff";
		musicOff.transform.position = new Vector3 (-frustumWidth*1.247f,frustumHeight*0.485f,5);
		musicOff.active=false;
		about = (GameObject) Instantiate (Resources.Load ("prefab/menu/about"));
		about.name = "about";
		about.transform.position = new Vector3 (-frustumWidth*1.247f, -frustumHeight*0.4f,5);
		
		exitbg = (GameObject) Instantiate (Resources.Load ("prefab/menu/exitbg"));
		exitbg.name = "exitbg";
		exitbg.transform.position = new Vector3 (0,0,6);
		exitbg.active=false;
		exitYes = (GameObject) Instantiate (Resources.Load ("prefab/menu/exitYes"));
		exitYes.name = "exitYes";
		exitYes.transform.position = new Vector3 (-frustumWidth/2.41f,-frustumHeight/6.872f,5);
		exitYes.active=false;
		exitNo = (GameObject) Instantiate (Resources.Load ("prefab/menu/exitNo"));
		exitNo.name = "exitNo";
		exitNo.transform.position = new Vector3 (frustumWidth/2.41f,-frustumHeight/6.872f,5);
		exitNo.active=false;
		
		highScorebg = (GameObject) Instantiate (Resources.Load ("prefab/menu/highScore"));
		highScorebg.name = "highScorebg";
		highScorebg.transform.position = new Vector3 (frustumWidth*1.24f,frustumHeight*0.485f,5);
		lastScorebg = (GameObject) Instantiate (Resources.Load ("prefab/menu/lastScore"));
		lastScorebg.name = "lastScorebg";
		lastScorebg.transform.position = new Vector3 (frustumWidth*1.24f, -frustumHeight*0.4f,5);

		highScore = (GameObject) Instantiate (Resources.Load ("prefab/menu/highScoreText"));
		highScore.name = "highScore";
		highScore.transform.position = new Vector3 (frustumWidth*1.24f,frustumHeight*0.485f,5);
		highScoreText = (TextMesh) highScore.GetComponent( typeof( TextMesh ) );
		highScoreText.text = "" + Mscore;
		
		lastScore = (GameObject) Instantiate (Resources.Load ("prefab/menu/lastScoreText"));
		lastScore.name = "lastScore";
		lastScore.transform.position = new Vector3 (frustumWidth*1.24f,-frustumHeight*0.4f,5);
		lastScoreText = (TextMesh) lastScore.GetComponent( typeof( TextMesh ) );
		lastScoreText.text = "" + Lscore;
		
		if(!PlayerPrefs.HasKey("music"))
			PlayerPrefs.SetInt("music", 0);
		// Shows the music icon that matches the setting, and stops this object's own AudioSource
		// when sound is off.
		if(PlayerPrefs.GetInt("music") == 0)
			music.active = true;
		else{
			audio.Stop();
			musicOff.active = true;
		}
	}
	
	
	public void Update () {
		if(Input.GetMouseButtonDown(0))
			clickDown();
		if(Input.GetMouseButtonUp(0))
			clickUp();
		// While the tutorial is shown, Escape starts the game; otherwise it quits.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(tutorial.active)
				Application.LoadLevel("newScene");
			else
				Application.Quit();
		}
	}
	
	/// <summary>
	/// Hides both music icons, but mainMenuOn turns back on only music, whatever the stored
	/// setting.
	/// </summary>
	public void mainMenuOff(){
		playbg.active=false;
		play.active=false;
		music.active=false;
		musicOff.active=false;
		about.active=false;
		highScorebg.active=false;
		lastScorebg.active=false;
		highScore.active = false;
		lastScore.active = false;
	}
	public void mainMenuOn(){
		playbg.active=true;
		play.active=true;
		music.active=true;
		about.active=true;
		highScorebg.active=true;
		lastScorebg.active=true;
		highScore.active=true;
		lastScore.active=true;
	}
	public void exitOff(){
		exitbg.active=false;
		exitYes.active=false;
		exitNo.active=false;
	}
	public void exitOn(){
		exitbg.active=true;
		exitYes.active=true;
		exitNo.active=true;
	}
	
	public void OnGUI() {
		
	}
	
	/// <summary>
	/// Plays this object's AudioSource as click feedback when sound is on, and shows the pressed
	/// texture for about.
	/// </summary>
	public void clickDown(){  
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit)){
			if(hit.collider.name == "play"){
				if(PlayerPrefs.GetInt("music") == 0)
					audio.Play();
			}
			else if(hit.collider.name == "about"){
				if(PlayerPrefs.GetInt("music") == 0)
					audio.Play();
				about.renderer.material.mainTexture = (Texture)Resources.Load("texture/menu/more-apps_s");
			}
			else if(hit.collider.name == "music"){
				if(PlayerPrefs.GetInt("music") == 0)
					audio.Play();
			}
			else if(hit.collider.name == "musicOff"){
				audio.Pause();
			}
		}	
	}
	
	public void clickUp(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit)){
			if(hit.collider.name == "play"){
				// The "tutorial" key is written on the first play, so later presses skip straight
				// to the game scene.
				if(!PlayerPrefs.HasKey("tutorial"))
				{
					PlayerPrefs.SetInt("tutorial", 1);
					tutorial.active=true;
					mainMenuOff();
				}
				else
					Application.LoadLevel("newScene");
			}
			else if(hit.collider.name == "about")
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Valdatra");
			else if(hit.collider.name == "music"){
				audio.Stop();
				musicOff.active = true;
				music.active = false;
				PlayerPrefs.SetInt("music", 1);
			}
			else if(hit.collider.name == "musicOff"){
				audio.Play();
				musicOff.active = false;
				music.active = true;
				PlayerPrefs.SetInt("music", 0);
			}
		}
		// Runs after every release, hit or not, so the pressed textures always return to their
		// unpressed state.
		about.renderer.material.mainTexture = (Texture)Resources.Load("texture/menu/more-apps_un");
		exitYes.renderer.material.mainTexture = (Texture)Resources.Load("texture/menu/Yes_un");
		exitNo.renderer.material.mainTexture = (Texture)Resources.Load("texture/menu/No_un");
	}
	
}
