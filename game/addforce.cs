/*
 * Throws a die or spins a roulette through physics and reads the result once the body settles.
 * StartGamble resets the flags and seeds Random from Globals.cSecond. FixedUpdate then launches
 * once on the first step and, on later steps, waits for near-zero motion before setting score and
 * clearing gameStart. A dice throw lowers global gravity to -2, and the first collision with
 * myTable restores -9.81.
 */
using UnityEngine;




[System.Serializable]





public class addforce : MonoBehaviour{
	
	bool first=true ;
	public bool gameStart=false, gameDice, gameRoulette;
	
	public int score=0;
	
	
	
	public int betMoney = 500;

	public GameObject theBar, myTable;
	
	bool touchTable = false;
	
	/// <summary>
	/// Tests each local axis against world up with a 0.8 dot threshold, about 37 degrees. Forward
	/// up/down gives 5/2, right gives 6/3, and up gives 1/4. A die leaning past every threshold
	/// returns -1.
	/// </summary>
	public virtual int CalcSideUp(){
	
		float d6 = Vector3.Dot(transform.forward, Vector3.up);
		if( d6 > 0.8f ) return 5;//opp
		else if(d6 < -0.8f) return 2;
		
		float l6 = Vector3.Dot(transform.right, Vector3.up);
		if( l6 > 0.8f ) return 6;//side
		else if( l6 < -0.8f ) return 3;
		
		float d12 = Vector3.Dot(transform.up, Vector3.up);
		if( d12 > 0.8f ) return 1;
		else if( d12 < -0.8f )return 4;
		
		return -1;
	}	

public virtual void StartGamble(){
	gameStart=true;
	first=true ;
	touchTable = false;
		score = 0;
		UnityEngine.Random.seed = Globals.cSecond;

		audio.loop = true;
	}


public virtual void OnCollisionEnter(Collision collision){
		if(!touchTable && collision.gameObject == myTable){
			Physics.gravity = new Vector3(0,-9.81f,0);
			touchTable = true;
			if(Globals.soundSW)
					audio.Play();
		}
	}




public virtual void FixedUpdate () {


	if(gameStart && gameDice)
		{
			
			if(first){
				first=false;
			
			
				rigidbody.isKinematic = true;
			
			
				transform.Translate(new Vector3(0, UnityEngine.Random.Range(0.36f, 0.44f), 0), Space.World);
			
			
				rigidbody.isKinematic = false;
			
				rigidbody.AddRelativeTorque(100*UnityEngine.Random.insideUnitSphere);
			
				Physics.gravity = new Vector3(0,-2,0);
				rigidbody.useGravity = true;
				
				}
			else if(rigidbody.angularVelocity.magnitude < 0.00001f)
				if(  rigidbody.velocity.magnitude< 0.0000001f){
				rigidbody.Sleep();
				score = CalcSideUp();
				
				Globals.DBG("dice sleep:"+score);
				
				rigidbody.useGravity = false;
					Physics.gravity = new Vector3(0,-9.81f,0);
					
			gameStart = false;
				audio.Stop();
			}	
			
		}
	
	else if(gameStart && gameRoulette){
		
		if(first){
			rigidbody.AddRelativeForce(0,0, UnityEngine.Random.Range(400, 4000));
			first = false;
			
		if(Globals.soundSW )
				audio.Play();
				
		}
		else if(rigidbody.angularVelocity.magnitude < 0.02f){
					rigidbody.Sleep();
					theBar.rigidbody.Sleep();
				
				
				// The bar's yaw selects one of six 60-degree sectors. Above 330 or up to 30 scores
				// 2; for example, 100 degrees lies in 90–150 and scores 6.
				float t = theBar.transform.eulerAngles.y;
					if(t <= 30 || t > 330)
						score = 2;
					else if(t > 270 && t<=330) score = 3;
					else if(t > 210 && t <=270) score = 4;
					else if(t > 150 && t<=210) score = 5;
					else if(t > 90 && t<=150) score = 6;
					else if(t > 30 && t<=90) score = 1;
			Globals.DBG("roulette sleep:"+t+"-"+score);
			gameStart = false;
				audio.Stop();
			}
		}
	
	}
}
