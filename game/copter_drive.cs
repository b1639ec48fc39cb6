/*
 * Runs a helicopter that trails the player along z and strafes one of three lanes on a timer.
 * fire_set starts an approach, during which Update shrinks mdis until ambb picks a lane.
 * copter_move then slides the copter sideways, and the firing phase sweeps x_value across the
 * lane, publishing it in the static hit_area. After the sweep, cop_back lets mdis grow back to 33.
 * Once the static isgo turns true, Update starts game_over_function a single time, which stops the
 * timers, clears the firing state and saves the best miles.
 */
using UnityEngine;
using System.Collections;

public class copter_drive : MonoBehaviour {

	public GameObject 	sp;
	public GameObject 	bike;
	public GameObject 	road_control;
	public GameObject 	n1;
	public GameObject 	n2;
	public GameObject 	mflash;
	/// <summary>
	/// Offset in the z formula in Update: 33 is its resting value, and 13.33 is where a strafe
	/// begins.
	/// </summary>
	private float 		mdis = 33;
	private float 		miles;
	private float 		bmiles = 0;
	private bool 		go_call = false;
	private bool 		go_display = false;
	[System.NonSerialized]
	public static bool 	stat_aud_bool;
	[System.NonSerialized]
	public static Vector3 	hit_area;
	[System.NonSerialized]
	public static float 	x_value;
	private float 		fire_end_x;
	private int 		lane;
	private float 		copter_target_x;
	private bool 		go_fire_go;
	private bool 		go_copter_go;
	[System.NonSerialized]
	public static bool 	isgo = false;
	private bool 		paused = false;
	private bool 		set_cop = false;
	private bool 		cop_back = false;

	public GameObject   fire_fx;
	public GameObject   soldier;
    private AudioSource helicopterAudioSource;
    private AudioSource bikeAudioSource;
    public AudioClip    helicopterSoundClip;
    public AudioClip    bikeSoundClip;

    private int         fcount;
    private bool        turnOnHeliSound;
    public Material     mat;
    public LineRenderer lr;

	public void Start()
	{
		mflash.SetActive (false);
        // 1000 lies far outside every lane range and marks that no sweep is running.
        x_value = 1000.0f;
        isgo    = false;
        bmiles              = PlayerPrefs.GetFloat("bmiles",0);
        hit_area            = Vector3.zero;
        
		// First strafe after 15 seconds, then every 25, until CancelInvoke in game_over_function
		// stops it.
		InvokeRepeating ("fire_set" , 15.0f, 25.0f);

        Invoke              ("FindPlayer", 1.0f);

        helicopterAudioSource           = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        helicopterAudioSource.loop      = true;
        helicopterAudioSource.clip      = helicopterSoundClip;
        helicopterAudioSource.volume    = 0.5f;
        turnOnHeliSound                 = false;
	}
    public void FindPlayer(){
        bike = GameObject.FindGameObjectWithTag("Player");
    }
	public void fire_set()
	{
        // Update checks set_cop before cop_back, so a new approach overrides a return still in
        // progress.
        cop_back     = false;
		set_cop      = true;
        playHeliSound();
        StartCoroutine(stopHeliSound());
	}
    public void playHeliSound(){
        helicopterAudioSource.Play();
    }
    IEnumerator stopHeliSound(){
        yield return new WaitForSeconds(14.0f);
        helicopterAudioSource.Stop();
    }
	public void ambb()
	{
        
		// The integer range excludes 3, giving lanes 0 to 2. Each lane starts the sweep at x_value
		// and ends at a larger fire_end_x.
		lane = Random.Range(0,3);
        if(lane == 0){
            x_value = -4.5f;
            fire_end_x = -2.0f;
        }
        else if(lane == 1){
            x_value = -2.0f;
            fire_end_x =  1.5f;
        }
        else if(lane == 2){
            x_value = 1.5f;
            fire_end_x = 4.8f;
        }
		copter_move();
	}

	public void copter_move()
	{
		if(lane == 0)
			copter_target_x =  3.0f;
		else if(lane == 1)
			copter_target_x =  4.2f;
		else if(lane == 2)
			copter_target_x =  5.5f;
		

		go_copter_go = true;
	}

	public IEnumerator game_over_function()
	{
        if(PlayerPrefs.GetInt("Sound") == 0 )
            road_control.SendMessage("crash");
        // CancelInvoke also stops the repeating fire_set, so no strafe starts after the crash.
        CancelInvoke();
		n1.SetActive(false);
		n2.SetActive(false);

		hit_area = Vector3.zero;
		go_fire_go = false;
		lr.SetVertexCount(0);

		// The stored best distance is only replaced when this run's miles beat it.
		if(miles > PlayerPrefs.GetFloat("bmiles",0) )
			PlayerPrefs.SetFloat("bmiles",miles);
	

		yield return new WaitForSeconds(2.0f);
		go_display = true;
	}

	// Update is called once per frame
	public void Update () {


		if (set_cop == true) 
		{
			// mdis drops 0.1 per frame, so going from 33 to 13.33 takes about 197 frames, whatever
			// the frame rate.
			if(mdis <= 13.33f)
			{
				set_cop = false;
				ambb();
			}
			mdis -=0.1f;
		}
		else if(cop_back == true)
		{
            if(mdis >= 33.0f)
                cop_back = false;
			mdis +=0.1f;
		}

		if(Input.GetKeyUp(KeyCode.Escape) && !isgo)
        {
            if (paused == true) 
			{
				paused = false;
				Time.timeScale = 1;
			} else {
				paused = true;
				Time.timeScale = 0;	
			}
		}
		if (isgo == true) {
			Vector3 position = transform.position;
			position.z = transform.position.z + .1f;
			transform.position = position;
		}

		if (isgo == false) {
			if(GameObject.FindGameObjectWithTag("Player"))
			{
				bike  = GameObject.FindGameObjectWithTag("Player");
				Vector3 position = transform.position;
				// At mdis 33 the copter is 22 ahead of the bike; at 13.33 it is about 41.67 ahead.
				position.z = bike.transform.position.z - mdis + 55;
				transform.position = position;
				// Adds one mile per 10 seconds of play.
				miles += Time.deltaTime/10;
			}
		}
		else {
			// go_call ensures the coroutine starts once, even though isgo stays true on every
			// later frame.
			if(go_call == false)
			{
				go_call = true;
				StartCoroutine(game_over_function());
			}
		}

		if (go_copter_go == true) {
			Vector3 position = transform.position;
			position.x = Mathf.Lerp(transform.position.x,copter_target_x,Time.deltaTime);
			transform.position = position;
			// Lerp by deltaTime only approaches copter_target_x, so a 0.1 band ends the move.
			if(transform.position.x > copter_target_x - 0.1f && transform.position.x < copter_target_x + 0.1f){
				go_copter_go = false;
				go_fire_go = true;
			}
		}
		// game_over_function hides n1, which sends Update to the else branch that stops the
		// soldier animation.
		if(go_fire_go == true && n1.activeInHierarchy){
            soldier.GetComponent<Animation>().Play("Fire_squat");
            fcount++;
            stat_aud_bool = true;
            // Eases by deltaTime each frame. For lane 1 at 0.02 seconds per frame, -2 becomes -2 +
            // 3.5 × 0.02 = -1.93.
            x_value = Mathf.Lerp(x_value,fire_end_x,Time.deltaTime);
            Vector2 offset = mat.mainTextureOffset;
            offset.x = mat.mainTextureOffset.x - 0.3f;
            mat.mainTextureOffset = offset;

            // Only frames where fcount is 5, 10, 15 and so on spawn fire_fx 10 ahead of the bike
            // and show the muzzle flash.
            if(fcount % 5 == 0){
                Instantiate(fire_fx, new Vector3(x_value,bike.transform.position.y,bike.transform.position.z + 10), Quaternion.identity);
                mflash.SetActive (true);
            }
            else
                mflash.SetActive (false);
            
            hit_area = new Vector3(x_value,0,bike.transform.position.z);
            // Every lane sweeps upward, so reaching fire_end_x minus 0.1 ends the burst.
            if(x_value >= fire_end_x - 0.1f){
                mflash.SetActive(false);
				set_cop 		= false;
				cop_back		= true;
                // cop_back hands control to the return branch, and 1000 again marks no active
                // sweep.
                x_value         = 1000;
				hit_area 		= Vector3.zero;
				go_fire_go 		= false;
				lr.SetVertexCount(0);
                Vector2 resetOffset = mat.mainTextureOffset;
                resetOffset.x = 0;
                mat.mainTextureOffset = resetOffset;
			}
		}else{
            soldier.GetComponent<Animation>().Stop();
            stat_aud_bool = false;
        }
	}
}
