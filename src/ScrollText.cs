/*
 * Moves its object up at ScrollSpeed units per second in local space. Once CreditsTextTitles is
 * more than 2 world units from its parent, it moves itself and CreditsText back to fixed start
 * points, so the credits loop.
 */
using UnityEngine;

public class ScrollText : MonoBehaviour 
{
	public float ScrollSpeed;

	// Use this for initialization
	void Start () 
	{
		// Start overwrites any value set in the inspector.
		ScrollSpeed = 35;
	}
	
	// Update is called once per frame
	void Update () 
	{
		gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(0,ScrollSpeed*Time.deltaTime,0);

        if (gameObject.name == "CreditsTextTitles" && Vector2.Distance(this.transform.position, this.transform.parent.position) > 2)
        {
            this.ResetPosition();
        }
	}

    private void ResetPosition()
    {
        this.gameObject.transform.localPosition = new Vector3(-196.58f, -834.38f, .0f);
        GameObject.Find("CreditsText").transform.localPosition = new Vector3(-84.71f, -794.67f);
    }
}
