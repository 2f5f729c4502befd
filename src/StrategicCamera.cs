/*
 * Moves a top-down camera each frame. It pans from screen-edge mouse position or WASD and arrow
 * keys, zooms from the scroll wheel, R, F or keypad plus and minus, then clamps the position to a
 * box. Pan speed scales with the camera's height, so a higher camera covers more ground per
 * second. Both movements are damped values that decay each frame instead of stopping at once.
 * Awake's zoom limits of 10 and 250 apply until SetZoom replaces them.
 */
using UnityEngine;

public class StrategicCamera : MonoBehaviour{

	
   
	private float distance;
	public float zoomDamping;
	private Vector3 moveDistance;
    public float ZoomSensitivity = -4f;
	public float panSpeed;
	public float panDamping;
	public int bevel;
	private float cameraAltitude;
	public float MaxZoom;
	public float MinZoom;
	public float MaxLeft;
	public float MinLeft;
	public float MaxUp;
	public float MinUp;
    private Vector3 panVector = new Vector3(0f, 0f, 0f);
    
    private void Awake()
    {
        MaxZoom = 250;
        MinZoom = 10;
    }
    public void SetBoundaries(float minL, float maxL, float minU, float maxU)
    {
        this.MinLeft = minL;
        this.MaxLeft = maxL;
        this.MinUp = minU;
        this.MaxUp = maxU;
    }
    public void SetZoom(float minZoom, float maxZoom)
    {
        this.MinZoom = minZoom;
        this.MaxZoom = maxZoom;
    }
    private void updatePan()
    {
        // Damping applies per frame, not per second; with panDamping 0.9 the speed falls to about
        // 35% after 10 frames without input.
        panVector.x *= panDamping;
        panVector.z *= panDamping;
        cameraAltitude = transform.position.y;
		// Input overwrites the damped value instead of adding to it; when opposite directions are
		// both held, the later check wins, so down beats up and right beats left.
		if (Input.mousePosition.y >= Screen.height - bevel || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
		{
			panVector.z = panSpeed * cameraAltitude;
		}
		if (Input.mousePosition.x <= bevel || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
		{
			panVector.x = -panSpeed * cameraAltitude;
		}
		if (Input.mousePosition.y <= bevel || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
		{
			panVector.z = -panSpeed * cameraAltitude;
		}
		if (Input.mousePosition.x >= Screen.width - bevel || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
		{
			panVector.x = panSpeed * cameraAltitude;
		}
		
		transform.Translate(panVector * Time.deltaTime,Space.World);
    }
    private void updateZoom()
    {
        // Check for zoom
        float zoom = 0;

        if (Input.GetKey(KeyCode.R) || Input.GetKey(KeyCode.KeypadPlus))
        {
            zoom = -0.1f;
        }
        if (Input.GetKey(KeyCode.F) || Input.GetKey(KeyCode.KeypadMinus))
        {
            zoom = 0.1f;
        }
        // With the default ZoomSensitivity of -4, scrolling up lowers distance, which makes
        // moveDistance.z positive and moves the camera forward along its own z axis.
        distance += Input.GetAxis("Mouse ScrollWheel") * ZoomSensitivity;
        distance += zoom;
        distance *= zoomDamping;
        moveDistance.z = -distance;
        transform.Translate(moveDistance * Time.deltaTime * 100);

    }
    private void clampCamera()
    {
        //clamps the camera within the "Off-Limits" Planets area
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, MinLeft, MaxLeft), Mathf.Clamp(transform.position.y, MinZoom, MaxZoom), Mathf.Clamp(transform.position.z, MinUp, MaxUp));
    }
	void Update(){
	    // Clamping runs after both moves so neither pan nor zoom leaves the box in a rendered
	    // frame.
	    updatePan();
        updateZoom();
        clampCamera();
    }
}
