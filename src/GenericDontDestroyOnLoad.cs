using UnityEngine;

public class GenericDontDestroyOnLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Has no duplicate check, so loading a scene that holds it again keeps one more copy each
        // time.
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
