/*
 * Sets a wall's bounce axis from its object name and plays one of two rail-hit sounds when
 * something hits it, louder for faster impacts. The axis and a fixed bounce factor of 0.8 are
 * exposed for other code.
 */
using UnityEngine;

public class WallScript : MonoBehaviour {
	public string bounceAxis;
	
	private float bounceParam;
	private AudioClip[] clips;

	private void Start()
	{
		bounceParam=0.8f;
		if(name=="WallX"){
			bounceAxis="x";
		}
		else if(name=="WallY"){
			bounceAxis="y";
		}
		else if(name=="WallZ"){
			bounceAxis="z";
		}
		else{
			print("WallScript, Start(), ERROR!");	
		}
		clips=new AudioClip[2];
		clips[0]=Resources.Load("Sounds/railhit1") as AudioClip;
		clips[1]=Resources.Load("Sounds/railhit2") as AudioClip;
	}
	
	private void OnCollisionEnter(Collision collision){
		playSoundWithVelocity(collision.relativeVelocity.magnitude, 60.0f);
	}
	
	private void playSoundWithVelocity(float vel, float maxvel)
	{
		if(GameState.Instance.SoundsEnabled){
			// Volume is the impact speed divided by 60, capped at 1 and raised to 0.001 when zero.
			// For example, a speed of 30 gives 0.5.
			float volume=vel/maxvel;
			if(volume>1){
				volume=1;	
			}
			if(volume<=0){
				volume=0.001f;	
			}
			playSound(volume);
		}
	}
	
	private void playSound(float volume)
	{
		// Random.Range with integer bounds excludes the upper bound, so this picks clip 0 or 1.
		NGUITools.PlaySound(clips[Random.Range(0,2)], volume);
	}
	
	public string BounceAxis{
		get{return bounceAxis;}
		set{bounceAxis=value;}	
	}
	
	public float BounceParam{
		get{return bounceParam;}
		set{bounceParam=value;}
	}
}
