/*
 * Moves a top-down camera every frame in three steps, in this order: edge-of-screen panning with
 * damped momentum, scroll-wheel zoom, then clamping the x/z position to a box. Panning and zooming
 * share `_cameraLimits`. Panning only pushes an axis while the camera is inside its limits.
 * Zooming moves those limits. Clamping then pulls back any overshoot from either step.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	
	private struct CameraLimits{
		public float XTopLimit;
		public float XBottomLimit;
		public float ZTopLimit;
		public float ZBottomLimit;
	}
	
	private const float MAX_ZOOM_DISTANCE = 100.0f;
	private const float MIN_ZOOM_DISTANCE = 16.0f;
	private float _distance = 0.0f; //Distance of camera from target.
	private float _sensitivityDistance = -150.0f; //Effect of Scroll wheel
	public float zoomDamping;
	private Vector3 _moveDistance;
	public float panSpeed;
	public float panDamping;
	private float _cameraAltitude;
	private CameraLimits _cameraLimits;
	private Vector3 _panVector = new Vector3(0, 0, 0);
	
	// Use this for initialization
	void Start () {
		_cameraLimits = new CameraLimits();
		_cameraLimits.XTopLimit = 20.0f;
		_cameraLimits.XBottomLimit = -40.0f;
		_cameraLimits.ZTopLimit = -50.0f;
		_cameraLimits.ZBottomLimit = -180.0f;
	}
	
	void UpdatePan(){
		
		// Velocity is multiplied by panDamping every frame, so the pan coasts to a stop once the
		// mouse leaves the screen edge.
		_panVector.x *= panDamping;
		_panVector.z *= panDamping;
		_cameraAltitude = transform.position.y;
		
		
		if(Input.mousePosition.y > Screen.height - 20) //Forward
			{			
			// Pan speed scales with height: panSpeed 0.5 at altitude 40 gives 20 units per second.
			// Forward pushes both +z and +x, so screen directions map to diagonals in the world.
			if(transform.position.z < _cameraLimits.ZTopLimit)							
				_panVector.z = panSpeed * _cameraAltitude;	

			if(transform.position.x < _cameraLimits.XTopLimit)				
				_panVector.x = panSpeed * _cameraAltitude;							
		}
		
		if(Input.mousePosition.x < 20) //Left
		{		
			if(transform.position.x > _cameraLimits.XBottomLimit)
				_panVector.x = -panSpeed * _cameraAltitude;			

			if(transform.position.z < _cameraLimits.ZTopLimit)
				_panVector.z = panSpeed * _cameraAltitude;			
		}
		
		if(Input.mousePosition.y < 20) //Backwards
		{			
			if(transform.position.z > _cameraLimits.ZBottomLimit)
				_panVector.z = -panSpeed * _cameraAltitude;			

			if(transform.position.x > _cameraLimits.XBottomLimit)
				_panVector.x = -panSpeed * _cameraAltitude;			
		}
		
		if(Input.mousePosition.x > Screen.width - 20) // Right
		{			
			
			if(transform.position.x < _cameraLimits.XTopLimit)			
				_panVector.x = panSpeed * _cameraAltitude;		

			if(transform.position.z > _cameraLimits.ZBottomLimit)			
				_panVector.z = -panSpeed * _cameraAltitude;			
			}
		
		// World space keeps the pan direction independent of the camera's own rotation.
		transform.Translate(_panVector * Time.deltaTime, Space.World);

	}

	void UpdateZoom(){		
		// The sensitivity is negative, so scrolling up makes `_moveDistance.z` positive and moves
		// the camera along its local forward. Only z is ever assigned, so `_moveDistance.y` stays
		// 0 in the height checks.
		_distance += Input.GetAxis("Mouse ScrollWheel") * _sensitivityDistance;
		_distance  *= zoomDamping;
		_moveDistance.z = -_distance; 
		if(_moveDistance.y + transform.position.y > MIN_ZOOM_DISTANCE && Input.GetAxis("Mouse ScrollWheel") > 0)
			{
			transform.Translate(_moveDistance);
			// Any nonzero zoom step widens or narrows all four limits together. A step with z = 2
			// pushes every limit outward by 0.6.
			_cameraLimits.XBottomLimit -= 0.3f * _moveDistance.z;
			_cameraLimits.XTopLimit += 0.3f * _moveDistance.z;
			_cameraLimits.ZBottomLimit -= 0.3f * _moveDistance.z;
			_cameraLimits.ZTopLimit += 0.3f * _moveDistance.z;
			}
		else if (_moveDistance.y + transform.position.y < MAX_ZOOM_DISTANCE &&  Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			transform.Translate(_moveDistance);
			_cameraLimits.XBottomLimit -= 0.3f * _moveDistance.z;
			_cameraLimits.XTopLimit += 0.3f * _moveDistance.z;
			_cameraLimits.ZBottomLimit -= 0.3f * _moveDistance.z;
			_cameraLimits.ZTopLimit += 0.3f * _moveDistance.z;
		}
	}
	
	void Rotate()
	{
		if(Input.GetMouseButton(1)){
			Vector3 turn = new Vector3(0, 15 * Time.deltaTime, 0);
			transform.Rotate(turn, Space.World);
		}
	}
	
	void ClampCamera()
		{
		Vector3 newPosition = transform.position;
		
		newPosition.x = Mathf.Clamp(newPosition.x, _cameraLimits.XBottomLimit, _cameraLimits.XTopLimit);		
		// Runs after pan and zoom, so a position pushed past a limit in this frame is pulled back
		// before rendering.
		newPosition.z = Mathf.Clamp(newPosition.z, _cameraLimits.ZBottomLimit, _cameraLimits.ZTopLimit);		
		transform.position = newPosition;
	}
	
	// Update is called once per frame
	void Update () {
		UpdatePan();
		UpdateZoom();
		ClampCamera();
	}
}
