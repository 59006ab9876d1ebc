/*
 * Moves the player while the game is neither over nor paused. Gravity and jump speed are derived
 * from movement.speedx. A touch starting on the left screen half jumps, up to twice before
 * landing. A touch starting on the right half crouches, which swaps in the small model. The
 * CharacterController is then moved by the resulting velocity. The jump sound and the music are
 * exposed as static fields, and baseObject pauses and plays the music through them.
 */
using UnityEngine;

[System.Serializable]
public class mainController : MonoBehaviour {
	
	private GameObject character;
	private GameObject player;
	private GameObject playerSmall;
	private float tempjumpSpeed;
	private float speed = 6.0f;
	/// <summary>
	/// Field initializers read speedx once. Update recomputes both values: at speedx 10, gravity is
	/// 160 and jumpSpeed is about 35.6.
	/// </summary>
	private float gravity = 16*movement.speedx;
	private float jumpSpeed = 16*movement.speedx/4.5f;
	private Vector3 moveDirection = Vector3.zero;
	public static bool checkGround;
	public static byte jumpCounter = 0;
	private CharacterController controller;
	private float centerY;
	public static AudioSource jumpSound;
	public static AudioSource music;
	public bool down;
	public void Start () {
		baseObject.isgameover = false;
		baseObject.isPause = false;
		Menu.admobObj.requesntBanner ();
		Menu.admobObj.HandleAdLoaded ();
		// Expects at least two AudioSource components: the first is the jump sound and the second
		// the music.
		AudioSource[] sources = GetComponents<AudioSource>();
		jumpSound = sources[0];
		music = sources[1];
		character = GameObject.Find("mainPlayer");
		player = GameObject.Find("mainPlayer/player");
		playerSmall = GameObject.Find("mainPlayer/playerSmall");
		controller = (CharacterController)GetComponent( typeof(CharacterController) );
		if(PlayerPrefs.GetInt("music") == 0)
			music.Play();
	}
	
	public void Update () {
		if(!baseObject.isgameover && !baseObject.isPause){
			gravity = 16*movement.speedx;
			jumpSpeed = gravity/4.5f;
			if(down){
				player.active = false;
				playerSmall.active = true;
			}
			else{
				player.active = true;
				playerSmall.active = false;
			}
				
			if(controller.isGrounded){
				jumpCounter = 0;
				moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection *= speed;
			}
			
			if (Input.touchCount > 0){
				// For a 1280-pixel-wide screen, the left half covers x 0 to 640 and the right half
				// x 640 to 1280.
				Rect leftHalf = new Rect(0, 0, Screen.width/2, Screen.height);
				Rect rightHalf = new Rect(Screen.width/2, 0, Screen.width/2, Screen.height);
				for(int i=0;i < Input.touchCount; i++){
					Vector2 touchPos = Input.GetTouch(i).position;
					if(Input.touches[i].phase == TouchPhase.Began){
						if(leftHalf.Contains(touchPos) && jumpCounter < 2){
							if(PlayerPrefs.GetInt("music") == 0)
								jumpSound.Play();
							jumpCounter++;
							moveDirection.y = jumpSpeed;
						}
						if(rightHalf.Contains(touchPos) && !baseObject.istouchright)
							down = true;
					}
				}
			}
			else{
				// down is cleared only when no finger is on the screen, so a crouch lasts until
				// every touch lifts.
				down = false;
			}
			// Gravity acts only in the air. On the ground, y keeps 0 from the grounded reset, or
			// jumpSpeed from a jump started this frame.
			if (!controller.isGrounded)
				moveDirection.y -= gravity*Time.deltaTime;
			controller.Move(moveDirection * Time.deltaTime);
		}
		else
			music.Pause();
	}
}
