/*
 * Decides win or loss for a parking level from trigger contacts on this object. OnTriggerStay sets
 * second_parked while touching an object named "second", and flags a loss on contact with anything
 * not tagged "ter" and not named "col_action". OnTriggerExit clears second_parked again. Update
 * declares a win once second_parked holds and the rigidbody is nearly still. Both outcomes hide
 * "parking_spot2" and "Wheely", load an interstitial, spawn the "housead" resource and freeze
 * time, and they share state through saves.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour {

    public bool first_parked = false, second_parked = false;
    public Save_score saves;
    public bool car_parked = false;
    
    public GameObject wheel_obj, people;
    private GameObject UI_target, ps1, ps2;
    public UISprite yourSprite;
    public float targetTime = 3.0f;
    
	// Use this for initialization
	void Start () 
    {
        saves.people_on = true;
        UI_target = GameObject.Find("counter");
        yourSprite = UI_target.GetComponent<UISprite>();
        yourSprite.spriteName = "NONE";
       
    }
	
	// Update is called once per frame
	void Update () 
    {
            // car_parked latches the win so this block runs once, and the level_failed check keeps
            // a win from following a loss.
            if (second_parked && !car_parked && saves.people_on && !saves.level_failed)
            {
                // Under 1 unit per second counts as stopped, so a speed of 0.4 wins and 1.2 keeps
                // waiting.
                if (rigidbody.velocity.magnitude < 1.0f)
                {
                    car_parked = true;
                    print("Win");
                   
                    AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
                    AdmobAd.Instance().LoadInterstitialAd(); 
                    
                    ps2 = GameObject.Find("parking_spot2");
                    if (ps2 != null)
                    {
                        ps2.SetActive(false);
                    }
                    wheel_obj = GameObject.Find("Wheely");
                    wheel_obj.SetActive(false);
                    
                    Instantiate(Resources.Load("housead"));
                    // Update still fires at timeScale 0, so car_parked is what stops this block
                    // from repeating.
                    Time.timeScale = 0.0f;

                    saves.save_progress();
                }
            }
        
	}

    void OnTriggerStay(Collider other)
    {
        if (other.name == "second")
        {
            second_parked = true;
        }
        else
        {
            // OnTriggerStay fires every physics step while touching, so the level_failed guard
            // keeps the loss sequence to a single run.
            if (other.tag != "ter" && other.name != "col_action" && saves.level_failed == false)
            {
                saves.level_failed = true ;
                print("Lose");
                
                AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
                AdmobAd.Instance().LoadInterstitialAd();    
                ps2 = GameObject.Find("parking_spot2");
                if (ps2 != null)
                {
                    ps2.SetActive(false);
                }
                wheel_obj = GameObject.Find("Wheely");
                wheel_obj.SetActive(false);
                Instantiate(Resources.Load("housead"));
                GameObject act_cam = GameObject.Find("Action_cam");
                act_cam.SetActive(false);
                Time.timeScale = 0.0f;
            }

            if (other.name == "col_action")
            {
                saves.action_time = true;
            }
           
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving "second" clears the flag, so Update cannot declare a win after the car drives
        // off.
        if (other.name == "second")
        {
            second_parked = false;
        }
    }

    void OnGUI()
    {
    }
}
