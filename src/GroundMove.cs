/*
 * Scrolls ten scene blocks toward negative x at a fixed speed each frame and keeps the ground
 * endless by recycling them. Start looks the blocks up once by name, and Update moves them. Update
 * then moves any block that has fallen more than 60 units behind CircleJump.ballPosition to sit
 * just after its neighbour. The blocks form a ring, with block 0 following block 9, so the strip
 * keeps repeating.
 */
using UnityEngine;

[System.Serializable]
public class GroundMove : MonoBehaviour  
{	
	
	private GameObject[] blockArray ; 
	/// <summary>
	/// Units per second along the block's x axis; the constructor sets it to -24, so blocks move
	/// toward negative x.
	/// </summary>
	private  int blockSpeed ;
	
	
	public GroundMove () {this.blockSpeed = -24;
	}
	
    public void Awake(){

	}
	
	
	public void Start(){
		
		
		//blocks initiated in the orientation of the game scene
		blockArray = new GameObject[10] ; 
		blockArray[0] = GameObject.Find ("BlockOne") ;
		blockArray[1] = GameObject.Find ("BlockTwo") ;
		blockArray[2] = GameObject.Find ("BlockThree") ;
		blockArray[3] = GameObject.Find ("BlockFour") ;
		blockArray[4] = GameObject.Find ("BlockFive") ;
		blockArray[5] = GameObject.Find ("BlockSix") ;
		blockArray[6] = GameObject.Find ("BlockSeven") ;
		blockArray[7] = GameObject.Find ("BlockEight") ;
		blockArray[8] = GameObject.Find ("BlockNine") ;
		blockArray[9] = GameObject.Find ("BlockTen") ;
		
	}
	
	public void Update(){
		
		// Translate uses the block's local axes by default; at 60 fps, deltaTime is about 0.0167,
		// so each block shifts about 0.4 units per frame.
		blockArray[0].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[1].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[2].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[3].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[4].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[5].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[6].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[7].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[8].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);
		blockArray[9].transform.Translate(blockSpeed * Time.deltaTime , 0 , 0);

		Vector3 position;

		
		// A block more than 60 units behind the ball's x jumps to its predecessor's x plus the
		// predecessor's localScale.x, keeping its own y and z; for example, with block 9 at x=100
		// and scale 10, block 0 lands at x=110.
		if(((CircleJump.ballPosition - blockArray[0].transform.position.x)  > 60 )) { position = blockArray[0].transform.position; position.x = blockArray[9].transform.position.x + blockArray[9].transform.localScale.x; blockArray[0].transform.position = position; }
		// Checks run in index order, so if block 0 was recycled this frame, block 1 is placed
		// against block 0's new position.
		if(((CircleJump.ballPosition - blockArray[1].transform.position.x)  > 60 )) { position = blockArray[1].transform.position; position.x = blockArray[0].transform.position.x + blockArray[0].transform.localScale.x; blockArray[1].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[2].transform.position.x)  > 60 )) { position = blockArray[2].transform.position; position.x = blockArray[1].transform.position.x + blockArray[1].transform.localScale.x; blockArray[2].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[3].transform.position.x)  > 60 )) { position = blockArray[3].transform.position; position.x = blockArray[2].transform.position.x + blockArray[2].transform.localScale.x; blockArray[3].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[4].transform.position.x)  > 60 )) { position = blockArray[4].transform.position; position.x = blockArray[3].transform.position.x + blockArray[3].transform.localScale.x; blockArray[4].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[5].transform.position.x)  > 60 )) { position = blockArray[5].transform.position; position.x = blockArray[4].transform.position.x + blockArray[4].transform.localScale.x; blockArray[5].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[6].transform.position.x)  > 60 )) { position = blockArray[6].transform.position; position.x = blockArray[5].transform.position.x + blockArray[5].transform.localScale.x; blockArray[6].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[7].transform.position.x)  > 60 )) { position = blockArray[7].transform.position; position.x = blockArray[6].transform.position.x + blockArray[6].transform.localScale.x; blockArray[7].transform.position = position; }
		if(((CircleJump.ballPosition - blockArray[8].transform.position.x)  > 60 )) { position = blockArray[8].transform.position; position.x = blockArray[7].transform.position.x + blockArray[7].transform.localScale.x; blockArray[8].transform.position = position; }
        if(((CircleJump.ballPosition - blockArray[9].transform.position.x)  > 60 )) { position = blockArray[9].transform.position; position.x = blockArray[8].transform.position.x + blockArray[8].transform.localScale.x; blockArray[9].transform.position = position; }
		
	}
	
}
