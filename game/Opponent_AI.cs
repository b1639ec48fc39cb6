/*
 * Drives an opponent car along the road. Update applies motor torque up to about 40 km/h, calls AI
 * on a timer to choose a target x from side raycasts, and then LineChange eases the car toward
 * that target while turning the wheel and body yaw. It reads gameOver from the GameControl found
 * in Awake and brakes when that flag is set. Bullet hits arriving through either collision or
 * trigger lower power_ until explodeSelf marks the car destroyed, which stops Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Opponent_AI : MonoBehaviour 
{
	public WheelCollider[] wheels_;	
	public Transform w_l,w_r;	
	public bool game_over;
	public float m_torq;
	public float timer_AI;
	private float timer_;
	public GameControl game_control;
	public bool Ai_;
	public bool dummy;
	public bool dest_;
	/// <summary>
	/// Hits the car survives: with 3, the first two hits lower it to 1 and the third explodes the
	/// car.
	/// </summary>
	public int power_=3;
	private float cur_x,des_x;
	public GameObject explode;
	public virtual void  Awake()
	{
		// Needs an object tagged GameController that carries GameControl; Update reads its
		// gameOver every frame.
		game_control = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent("GameControl");	
	}

	public virtual void  Start()
	{
		if(PlayerPrefs.GetInt("Sound") == 0)
		GetComponent<AudioSource>().Play();
		cur_x = this.gameObject.transform.position.x;
		des_x = this.gameObject.transform.position.x;

	}
	
	public virtual void  Update()
	{	
		if(dest_) return;
		// Speed in km/h is m/s times 3.6. For example, 12 m/s is 43.2 km/h, above 40, so torque
		// drops to 0 and the car coasts.
		float speedKMH = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		if(!game_control.gameOver )
		{
			// The else belongs to the inner if, so with Ai_ false no lane is chosen. With Ai_
			// true, the timer counts down and AI runs about every timer_AI seconds.
			if(Ai_)
			if(timer_ >0) timer_ -= Time.deltaTime;
			else
			{
				timer_ = timer_AI;
				AI();
			}
			LineChange();
			if(speedKMH <40)
			{
	 			wheels_[0].motorTorque = m_torq;
				wheels_[1].motorTorque = m_torq;
			}
			else
			{
					wheels_[0].motorTorque = 0;
					wheels_[1].motorTorque = 0;
			}
		}
		else
		{
			wheels_[0].motorTorque = 0;
			wheels_[1].motorTorque = 0;
			// Braking indexes four wheels, so wheels_ needs at least four entries.
			wheels_[0].brakeTorque = 100;
			wheels_[1].brakeTorque = 100;
			wheels_[2].brakeTorque = 100;
			wheels_[3].brakeTorque = 100;
			if(PlayerPrefs.GetInt("Sound") == 0)
			if(GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Stop();
		}
	}
	
	public virtual void  AI()
	{	
		RaycastHit rightHit;
		RaycastHit leftHit;
		// A side is free when its ray hits nothing or hits farther than 4.5.
		bool hit_left = Physics.Raycast(new Vector3(transform.position.x, transform.position.y+1,transform.position.z), Vector3.left, out leftHit, 100);	
		bool hit_right = Physics.Raycast(new Vector3(transform.position.x, transform.position.y+1,transform.position.z), Vector3.right, out rightHit, 100);
		bool rightFree = false;
		bool leftFree = false;
		// A side counts as free when its ray hits nothing or the hit is farther than 4.5.
		if(!hit_right || !(rightHit.distance <= 4.5f))rightFree = true;
		if(!hit_left || !(leftHit.distance <= 4.5f))leftFree = true;

			// A car beyond 0.75 on either side returns to the centre when that side is clear.
			// Otherwise a 0 or 1 from Random.Range decides: 1 picks 3.5 if the right is free, else
			// -3.5 if the left is free. If neither applies, des_x is unchanged.
			if(cur_x > 0.75f && leftFree)
				des_x = 0;
			else if(cur_x < -0.75f && rightFree)
				des_x = 0;
			else
			{
				int coin = Random.Range(0,2);
				if(coin >0 && rightFree)
					des_x = 3.5f;
				else if(leftFree)
					des_x = -3.5f;			
			}
	}
	
	public virtual void  LineChange()
	{
		// A factor of deltaTime times 0.2 closes about 0.33 percent of the gap per frame at 60
		// fps, so lane moves are gradual.
		float x_pos = Mathf.Lerp(this.gameObject.transform.position.x, des_x, Time.deltaTime * 0.2f);
		Vector3 tempPos = this.gameObject.transform.position;
		tempPos.x = x_pos;
		this.gameObject.transform.position =tempPos;
		cur_x = this.gameObject.transform.position.x;
		
		// A 0.75 dead zone around des_x chooses between turning left, turning right or
		// straightening.
		if(cur_x > des_x + 0.75f)
		{ LineChangeleft();
		}
		else if(cur_x < des_x - 0.75f)
		{ LineChangeright();
		}
		else StraightLine();
		
	}
	
	public virtual void  StraightLine()
	{
		float y = Mathf.LerpAngle(w_l.localEulerAngles.y, 0,Time.deltaTime * 4);
		Vector3 angles = w_l.localEulerAngles; angles.y = y ;w_l.localEulerAngles = angles;
		
		y = Mathf.LerpAngle(w_r.localEulerAngles.y, 0,Time.deltaTime * 4);
		angles = w_r.localEulerAngles; angles.y = y ;w_r.localEulerAngles = angles;
		
		// Body yaw rests at -90, and the turns lean it toward -100 or -80. World x and z tilt are
		// zeroed here so the car stays upright.
		y = Mathf.LerpAngle(this.gameObject.transform.localEulerAngles.y, -90,Time.deltaTime * 2);
		angles = gameObject.transform.localEulerAngles;
		angles.y = y;
		gameObject.transform.localEulerAngles = angles;
		
		angles = gameObject.transform.eulerAngles;
		angles.x = 0;
		gameObject.transform.eulerAngles = angles;

		angles = gameObject.transform.eulerAngles;
		angles.z = 0;
		gameObject.transform.eulerAngles = angles;
	}
	
	public virtual void  LineChangeleft()
	{
		float y = Mathf.LerpAngle(w_l.localEulerAngles.y, -30,Time.deltaTime * 2);
		Vector3 angles = w_l.localEulerAngles; angles.y = y ;w_l.localEulerAngles = angles;
		
		y = Mathf.LerpAngle(w_r.localEulerAngles.y, -30,Time.deltaTime * 2);		
		angles = w_r.localEulerAngles; angles.y = y ;w_r.localEulerAngles = angles;

		y = Mathf.LerpAngle(this.gameObject.transform.localEulerAngles.y, -100,Time.deltaTime);		
		angles = gameObject.transform.localEulerAngles;
		angles.y = y;
		gameObject.transform.localEulerAngles = angles;
	}
	
	public virtual void  LineChangeright()
	{
		float y = Mathf.LerpAngle(w_l.localEulerAngles.y, 30,Time.deltaTime);
		Vector3 angles = w_l.localEulerAngles; angles.y = y ;w_l.localEulerAngles = angles;
		
		y = Mathf.LerpAngle(w_r.localEulerAngles.y, 30,Time.deltaTime);
		angles = w_r.localEulerAngles; angles.y = y ;w_r.localEulerAngles = angles;
		
		y = Mathf.LerpAngle(this.gameObject.transform.localEulerAngles.y, -80,Time.deltaTime);		
		angles = gameObject.transform.localEulerAngles;
		angles.y = y;
		gameObject.transform.localEulerAngles = angles;
	}
	public virtual void  OnCollisionEnter(Collision obj)
	{
		// Contact with the player stops the car. A second later, Hit_Brake sets this component's
		// own game_over, not GameControl's.
		if(obj.gameObject.tag.Equals("Player"))
		{
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			StartCoroutine(Hit_Brake());
		}
		if(obj.gameObject.tag.Equals("Bullet") &&!dest_)
		{
			if(power_>1)
			power_--;
			else
			{
				StartCoroutine(explodeSelf());
			}
		}

	}
	public virtual void  OnTriggerEnter(Collider obj){
		
		if(obj.gameObject.tag.Equals("Bullet") && !dest_)
		{
			if(power_ >1)
			power_--;
			else
			StartCoroutine(explodeSelf());
		}
	}
	
	/// <summary>
	/// dest_ is set before the first yield, so a later bullet no longer passes the !dest_ checks.
	/// The retag waits 0.8 seconds of scaled time.
	/// </summary>
	public virtual IEnumerator  explodeSelf()
	{
		gameObject.GetComponent<Rigidbody>().mass = 50;
        dest_ = true;
		Instantiate(explode,gameObject.transform.position,Quaternion.identity);
		yield return new WaitForSeconds(0.8f);
		gameObject.tag = "CarDestroy";
	}
	
	public virtual IEnumerator  Hit_Brake()
	{
		yield return new WaitForSeconds(1);
		game_over = true;
	}
}
