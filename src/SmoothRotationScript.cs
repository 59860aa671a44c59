/*
 * Turns this transform by touch drags. Each frame adds every touch's movement to target angles,
 * then eases the shown rotation toward them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SmoothRotationScript : MonoBehaviour {
	public float speed=0.18f;
	public float speed_zoomed =0.06f;
	public float smoothTime = 0.3f;
	
	public float minRotY=-50;
	public float maxRoty=50;
	
	public float minRotx=-30f;
	public float maxRotx=30;
	
	public float rotx;
	
	float roty;
	float xSmooth;
	float ySmooth;
	float xVelocity;
	float yVelocity;



		
	Ray ray;
	RaycastHit hit;

	bool isZoomed;

	// Use this for initialization
	void Start()
	{
	}

	void HandleZoomButton_Clicked_Event()
	{
		isZoomed = !isZoomed;
	}

	// Update is called once per frame
	void Update()
	{
		if( Input.touchCount > 0)
		{

			EventSystem es = EventSystem.current;

			// A single touch while the UI object named Slider is selected leaves the targets
			// unchanged.
			if(Input.touchCount == 1 && es != null && es.currentSelectedGameObject != null &&  es.currentSelectedGameObject.name == "Slider")
			{

				Debug.Log("name is "+es.currentSelectedGameObject.name);

			}
			else{

				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.GetTouch (i);



					ray = Camera.main.ScreenPointToRay(touch.position);

		
					if (Constants.gunzoom) {
						// Gun zoom slows turning: a 10-pixel drag moves the target 0.6 degrees
						// when zoomed and 1.8 degrees otherwise.
						rotx -= touch.deltaPosition.x * speed_zoomed;
						roty -= touch.deltaPosition.y * speed_zoomed;
					} else {
						rotx -= touch.deltaPosition.x * speed;
						roty -= touch.deltaPosition.y * speed;
					}

					// Only the vertical target is clamped, to minRotY..maxRoty, which is -50 to 50
					// by default.
					roty = Mathf.Clamp(roty, minRotY, maxRoty);
				}


				Debug.Log("rotx "+rotx);
			}
		}
		// SmoothDamp eases the shown angles toward the targets over about smoothTime
		// seconds, also in the frames after the finger is lifted.
		xSmooth=Mathf.SmoothDamp(xSmooth,rotx, ref xVelocity, smoothTime);
		ySmooth=Mathf.SmoothDamp(ySmooth,roty, ref yVelocity, smoothTime);
		// The vertical angle becomes pitch about local x, and the horizontal one turns about local
		// y with its sign flipped.
		transform.localEulerAngles = new Vector3(ySmooth,-xSmooth,0);
	}
}
