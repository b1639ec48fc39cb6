/*
 * Drives an opponent between lanes at x = -3.5, 0 and 3.5. Every timer_AI seconds AI casts
 * sideways rays and picks a target x in des_x. Every frame LineChange slides the body toward it
 * and turns the wheels and body to match, while Update cuts motor torque above a speed cap.
 * Hitting a Player-tagged object stops the car and sets game_over a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Opponent_AI_Main : MonoBehaviour {

	public WheelCollider[] wheels_;

	public Transform w_l;
	public Transform w_r;
	public bool game_over;
	public float m_torq;
	public float timer_AI;
	public float timer_;
	public bool Ai_;
	/// <summary>
	/// x after the last LineChange move; AI reads it to tell which lane the car is in.
	/// </summary>
	float cur_x;
	float des_x;
	
	public void Awake () {
	
	}
	
	public void Start () {
		cur_x=gameObject.transform.position.x;
		des_x=gameObject.transform.position.x;
	
	
	}
	public void Update () {
		// Velocity is in metres per second, so multiplying by 3.6 gives km/h.
		float speed_=GetComponent<Rigidbody>().velocity.magnitude*3.6f;
	
		if(Ai_)
		{
			// timer_ starts at its Inspector value, so the first AI call waits that long; after
			// that AI runs every timer_AI seconds.
			if(timer_>0)
			{
				timer_-=Time.deltaTime;
			}
			else
			{
				timer_=timer_AI;
				AI();
			}
		}
		
		LineChange();
			
		
	
		// At 120 km/h or more both driven wheels get no torque, so the car coasts back under the
		// cap and torque returns.
		if(speed_>=120)
		{
			wheels_[0].motorTorque=0;
			wheels_[1].motorTorque=0;
		}
		else
		{
			wheels_[0].motorTorque=m_torq;
			wheels_[1].motorTorque=m_torq;
		}
	}
	
	public void AI()
	{
	RaycastHit leftHit=new RaycastHit();

		// Both rays start one unit above the pivot and reach 100 units along world x, negative x
		// for the left one.
		bool l_hit=Physics.Raycast(new Vector3(transform.position.x,
                        transform.position.y+1,
                        transform.position.z), 
                        new Vector3(-1,0,0), out leftHit,100);	
		
		RaycastHit rightHit=new RaycastHit();

		bool r_hit=Physics.Raycast(new Vector3(transform.position.x,
                        transform.position.y+1,
                        transform.position.z), 
                        new Vector3(1,0,0), out rightHit,100);
		
		bool leftFree,rightFree;
		
		// A side is free when its ray misses or hits farther than 4.5 units.
		if(!l_hit || leftHit.distance > 4.5f) leftFree=true; else  leftFree=false;
		if(!r_hit || rightHit.distance >  4.5f)  rightFree=true; else rightFree=false;
		
		
		// A car off the middle lane returns to x = 0 when that side is free; e.g. at x = 3.5 with
		// a clear left, des_x becomes 0.
		if(cur_x>0.75f && leftFree)
		{
			des_x=0;
		}
		
		else if(cur_x<-0.75f && rightFree)
		{
			des_x=0;
		}
		
		else
		{
			// Random.Range with ints excludes the upper bound, so coin is 0 or 1; with neither
			// side free des_x is left unchanged.
			int coin=Random.Range(0, 2);	
			if(coin>0  && rightFree)
			des_x=3.5f;
			else if(leftFree)
			des_x=-3.5f;
		}
		
	
	}
	public void LineChange()
	{
		
		// The lerp factor scales with frame time: at 60 fps it is about 0.0033, so going from 3.5
		// toward 0 the first step is roughly 0.012 units.
		float new_x=Mathf.Lerp(gameObject.transform.position.x, des_x, Time.deltaTime*0.2f);
		Vector3 pos=gameObject.transform.position; pos.x=new_x; gameObject.transform.position=pos;
		cur_x=gameObject.transform.position.x;
		
		// A band of 0.75 on each side of des_x counts as in lane; right of it steers left, left of
		// it steers right.
		if(cur_x>des_x+0.75f)
			LineChangeleft();
		else if(cur_x<des_x-0.75f)
			LineChangeright();
		else
			StraightLine();
	}
	
	public void StraightLine()
	{
		float w_l_f=Mathf.LerpAngle(w_l.localEulerAngles.y,0,(Time.deltaTime*4)); Vector3 w_l_=w_l.localEulerAngles; w_l_.y=w_l_f; w_l.localEulerAngles=w_l_;
		
		float w_r_f=Mathf.LerpAngle(w_r.localEulerAngles.y,0,(Time.deltaTime*4)); Vector3 w_r_=w_r.localEulerAngles; w_r_.y=w_r_f; w_r.localEulerAngles=w_r_;
		
		
		// Straight driving holds the body at local yaw -90; the turning methods lean it toward
		// -100 or -80.
		float ang_=Mathf.LerpAngle(gameObject.transform.localEulerAngles.y,-90,(Time.deltaTime*2)); Vector3 trans_=gameObject.transform.localEulerAngles; trans_.y=ang_; gameObject.transform.localEulerAngles=trans_;
		
		// Pitch and roll are zeroed after the yaw so the car stays level.
		Vector3 angles=gameObject.transform.eulerAngles; angles.x=0; gameObject.transform.eulerAngles=angles;
		angles=gameObject.transform.eulerAngles; angles.z=0; gameObject.transform.eulerAngles=angles;
		
		
	}
	
	
	public void LineChangeleft()
	{
		
		float w_l_f=Mathf.LerpAngle(w_l.localEulerAngles.y,-30,(Time.deltaTime*2)); Vector3 w_l_=w_l.localEulerAngles; w_l_.y=w_l_f; w_l.localEulerAngles=w_l_;

		
		float w_r_f=Mathf.LerpAngle(w_r.localEulerAngles.y,-30,(Time.deltaTime*2)); Vector3 w_r_=w_r.localEulerAngles; w_r_.y=w_r_f; w_r.localEulerAngles=w_r_;
		
		
		float ang_=Mathf.LerpAngle(gameObject.transform.localEulerAngles.y,-100,Time.deltaTime); Vector3 trans_=gameObject.transform.localEulerAngles; trans_.y=ang_; gameObject.transform.localEulerAngles=trans_;
	
		
	}
	
	public void LineChangeright()
	{
	
	
		float w_l_f=Mathf.LerpAngle(w_l.localEulerAngles.y,30,Time.deltaTime); Vector3 w_l_=w_l.localEulerAngles; w_l_.y=w_l_f; w_l.localEulerAngles=w_l_;

		
		float w_r_f=Mathf.LerpAngle(w_r.localEulerAngles.y,30,Time.deltaTime); Vector3 w_r_=w_r.localEulerAngles; w_r_.y=w_r_f; w_r.localEulerAngles=w_r_;
		
		float ang_=Mathf.LerpAngle(gameObject.transform.localEulerAngles.y,-80,Time.deltaTime); Vector3 trans_=gameObject.transform.localEulerAngles; trans_.y=ang_; gameObject.transform.localEulerAngles=trans_;
	}
	
	
	public void OnCollisionEnter(Collision obj)
	{
		if(obj.gameObject.tag.Equals("Player"))
		{
			gameObject.GetComponent<Rigidbody>().velocity=Vector3.zero;
			gameObject.GetComponent<Rigidbody>().angularVelocity=Vector3.zero;

			StartCoroutine(Hit_Brake());
		}
		
	}

	
	public IEnumerator Hit_Brake()
	{
		
		yield return new WaitForSeconds(1);
		game_over=true;
		
	}
}
