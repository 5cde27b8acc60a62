/*
 * Drives the player's jump from right-half touch input, but only while the PlayerPrefs key
 * "Practice" is 1. The vertical swipe distance, scaled by the CircleJump.jumpSens setting, sets
 * the take-off speed. Extra gravity is applied directly to the Rigidbody2D velocity. Each
 * collision clears the jump flags and lifts the player onto the block's top. The code also sets
 * the Animator bools on the two character objects and shares its state through the static flags
 * airBourne, onPlatform and TestColor.canColorSwap.
 */
using UnityEngine;

[System.Serializable]
public class TestJump : MonoBehaviour {
	
	/// <summary>
	/// Upward velocity given at take-off; it is recomputed from each swipe and starts at 70.
	/// </summary>
	private float jump;
	private float dampJump;
	private float gravity;
	/// <summary>
	/// Multiplies gravity, so 9.81 × 22 removes about 216 units per second from the vertical
	/// velocity.
	/// </summary>
	private int gravityBoost;
	private float jumpingTime;
	private bool fallDown;
	private bool isJumping;
	public static bool airBourne;
	private bool comingDown;
	
	/// <summary>
	/// Seconds after take-off before startJump starts adding the extra gravity.
	/// </summary>
	private float jumpTime;
	public static bool onPlatform = true;
	private Vector2 touchDeltaPosition;
	private Vector2 touchPosition;
	private float jumpDelay;
	/// <summary>
	/// Set when leaving a "Neutral" object; a jump is allowed on a platform or once jumpDelay
	/// seconds have passed since this time.
	/// </summary>
	private float timePlatformExit;
	private bool swiped;
	 private Vector3 startpos;
	 private Vector3 endpos;
	private Animator animIce;
	private Animator animFire;
	public GameObject iceMan ;
	public GameObject fireMan ;
	public Camera mainCam ;
	
	public TestJump(){
		this.jump=70;
		this.dampJump = 2.5f;
		this.gravity = 9.81f;
		this.gravityBoost = 22;
		this.fallDown = true;
		this.jumpTime = 0.125f;
		this.jumpDelay = 0.05F;
	}
	    public void OnCollisionStay2D(Collision2D theCollision) {
        if(theCollision.gameObject.tag =="Neutral") onPlatform = true;
    }
	    public void OnCollisionExit2D(Collision2D theCollision) {
        if(theCollision.gameObject.tag =="Neutral") {
				onPlatform = false;
				timePlatformExit = Time.time;
		}
    }
		     /// <summary>
		     /// Any collision, not only with "Neutral" objects, re-enables colour swapping,
		     /// restores the walk animations and ends the jump.
		     /// </summary>
		     public void OnCollisionEnter2D(Collision2D theCollision) {
				 TestColor.canColorSwap = true;
			animIce.SetBool("IceWalk", true);
			 animIce.SetBool("IceJump",false);
			animFire.SetBool("FireWalk", true);
			 animFire.SetBool("FireJump",false);

			collideFunction(theCollision.transform.position.y, theCollision.gameObject);
    }
	
	public void Start(){

		// iceMan and fireMan must be assigned and carry an Animator, or Start throws.
		animIce = iceMan.GetComponent<Animator>();
		animIce.SetBool("IceWalk", true);
		animIce.SetBool("IceJump",false);
	    animIce.SetBool("IceDeath", false);
	    animIce.SetBool("IceFreeze", false);
		animIce.SetBool("WalkDeath", false);

		
		animFire = fireMan.GetComponent<Animator>();
		animFire.SetBool("FireWalk", true);
		 animFire.SetBool("FireJump",false);
		 animFire.SetBool("FireDeath", false);
	    animFire.SetBool("FireFreeze", false);
		animFire.SetBool("WalkDeath", false);

		Screen.orientation = ScreenOrientation.Landscape ;
		
		Time.timeScale = 1 ; 
		// Resets the position and the vertical velocity so each run starts from rest.
		transform.position = new Vector3 ((-20) , -19.735f , -9) ;	
		Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
		velocity.y = 0 ; 
		GetComponent<Rigidbody2D>().velocity = velocity;
		isJumping = false;
		airBourne = false;
		onPlatform=true;
		
	}
	
	
	public void Update(){

		
		// A higher setting gives a smaller divisor and a higher jump for the same swipe: 0 gives
		// 3.5, 1 gives 2.5, and any other value gives 1.5.
		if(CircleJump.jumpSens == 0) this.dampJump = 3.5f ; 
		else if(CircleJump.jumpSens == 1 ) this.dampJump = 2.5f ;
		else this.dampJump = 1.5f ; 
		
		if(PlayerPrefs.GetInt("Practice")==1){
			// Starting a touch on the right half records the start point and clears swiped.
			if(Input.touchCount > 0)  if(Input.GetTouch(0).phase == TouchPhase.Began) if(Input.GetTouch(0).position.x >= Screen.width/2 ) {swiped=false;
				touchDeltaPosition   = Input.GetTouch(0).position;
				 startpos = new Vector3(touchDeltaPosition.x, touchDeltaPosition.y,0);
		}
		
		
		
		if(Input.touchCount > 0) if(Input.GetTouch(0).phase == TouchPhase.Moved) if(Input.GetTouch(0).position.x >= Screen.width/2 ) swiped=true;
		if(Input.touchCount > 0) if(Input.GetTouch(0).phase == TouchPhase.Ended) if(Input.GetTouch(0).position.x >= Screen.width/2 ) swiped = false ;
	
		
		// Only a held (Stationary) touch on the right half fires the jump, and only when swiped shows
		// a move happened since the touch began.
		if(Input.touchCount > 0) if(Input.GetTouch(0).phase == TouchPhase.Stationary) if(!isJumping || !airBourne) {if(Input.GetTouch(0).position.x >= Screen.width/2 ) {
			if(onPlatform || (timePlatformExit + jumpDelay <= Time.time)) {TestColor.canColorSwap = false;
				if(swiped){
				touchPosition   = Input.GetTouch(0).position;
				 endpos = new Vector3(touchPosition.x, touchPosition.y,0);
				// With dampJump 2.5, a 50-pixel swipe gives 20, which becomes 35; 100 pixels gives
				// 40, which stays 40; 300 pixels clamps to 100, which becomes 105.
				jump = Mathf.Clamp(Mathf.Abs(endpos.y - startpos.y)/dampJump , 0 ,100);
				if(jump <= 25) jump += 15;
				else if(jump > 40) jump += 5;
				
				jumpingTime = Time.time;
				isJumping = true;
				fallDown = false;
				}
	 			}
			}
			}
	}
		
		// startJump runs every frame until a collision clears isJumping.
		if(isJumping==true) startJump();
		
		// During an airborne jump, this gravity is skipped; startJump applies it instead, but only
		// after jumpTime.
		if(!isJumping || !airBourne) {Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
			velocity.y -= gravity*gravityBoost*Time.deltaTime ; 
			GetComponent<Rigidbody2D>().velocity = velocity;
		}
	
	}
	
	/// <summary>
	/// The clip plays at the camera unless MuteSound is nonzero.
	/// </summary>
	public void playAudio(AudioClip aud){
				if(PlayerPrefs.GetInt("MuteSound")==0)AudioSource.PlayClipAtPoint(aud , mainCam.transform.position);
				}
	
	
	public void startJump () {
		
		// Runs only on the first jump frame, because setting airBourne stops it from repeating.
		if(isJumping == true && !airBourne ) {
			animIce.SetBool("IceWalk", false);
			animIce.SetBool("IceJump",true);
			
			animFire.SetBool("FireWalk", false);
			animFire.SetBool("FireJump",true);
			Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
			velocity.y = jump ;
			GetComponent<Rigidbody2D>().velocity = velocity;
			airBourne = true;
		}
		
		if(airBourne == true && Time.time - jumpingTime > jumpTime) {
		Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
		velocity.y -= gravity*gravityBoost*Time.deltaTime ;
		GetComponent<Rigidbody2D>().velocity = velocity;
		// fallDown turns true once the vertical velocity becomes negative.
		if(GetComponent<Rigidbody2D>().velocity.y < 0) fallDown = true;
		}
		
	}



	
	
	public void collideFunction (float yPosition , GameObject block) { 
		// The block's top is its centre plus half its y scale; for example, with a block at -20
		// and scale 2, a player at -19.2 snaps to -19.
		if(transform.position.y< block.transform.position.y+block.transform.localScale.y/2 - 0.1f) {
			Vector3 position = transform.position;
			position.y = block.transform.position.y+block.transform.localScale.y/2;
			transform.position = position;
		}
		
		// Clearing both flags lets the next touch start a new jump.
		isJumping=false;
		airBourne=false;
		
	}
	
}
