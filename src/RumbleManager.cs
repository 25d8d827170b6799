/*
 * Awake registers the singleton; Rumble and Stop have empty bodies, so calls do nothing.
 */
using UnityEngine;

public class RumbleManager : MonoBehaviour {

	private static RumbleManager _instance;	
	
	public static RumbleManager Instance {
		get { return _instance; }
	}
	
	private void Awake() {        	
        _instance = this;		
    }
	
	public void Rumble(float leftMotor, float rightMotor, float time) {				
	}

	public void Stop() {
	}
}
