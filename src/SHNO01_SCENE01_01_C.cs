using UnityEngine;

/// <summary>
/// Swings the camera's vortex angle back and forth between -25 and 25 while this object is active.
/// </summary>
public class SHNO01_SCENE01_01_C : MonoBehaviour {

	float _timer;
	private VortexEffect _distortion;
	float distortionGoal = 0;
	bool distortionUp;
	float distortionSpeed = 75;
	
	void Start(){
		_distortion = Camera.mainCamera.GetComponent<VortexEffect>();
		_distortion.enabled = true;
		_timer = Time.time;
		
		SetNewDistortionValue();
		
	}
	
	public void OnDisable()
	{
		// Switches the effect off when this object is disabled or destroyed, so the distortion
		// does not stay on in later shots. Before Start, or once the camera is gone, there is none.
		if(_distortion != null)
			_distortion.enabled = false;
	}
	
	void SetNewDistortionValue()
	{
		if(distortionUp){
			distortionUp = false;
			_timer = Time.time;
			distortionGoal = 25;
			Debug.Log("distortionSpeed");
		}
		else
		{
			distortionUp = true;
			_timer = Time.time;
			
			distortionGoal = -25;
			Debug.Log("distortionSpeed");
		}
	}
	
	void Update(){
		// The target flips once the angle is within 10 of it, so the swing turns back at about ±15
		// and never settles on the goal.
		if(Mathf.Abs(_distortion.angle - distortionGoal)<10){
			SetNewDistortionValue();
		}
		
		_distortion.angle =iTween.FloatUpdate(_distortion.angle, distortionGoal, distortionSpeed * Time.deltaTime);
	}
}
