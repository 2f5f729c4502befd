using UnityEngine;

/// <summary>Class to deal with tactical planets / Objects bigger than a 2x2 grid</summary>
public class TacticalPlanet : MonoBehaviour {

    public Grid2x2 GridUsage;

	// Awake is called when the script instance is loaded
	void Awake () {

	     // Exact float comparison ties footprint to scale: 8 gives 6x6, 6.5 gives 5x5, 5 gives
	     // 4x4, 3.5 gives 3x3, 2 gives 2x2. Any other scale leaves GridUsage unset.
	     if (transform.localScale.x == 8.0f)
	     {
	         GridUsage = new Grid2x2(6, 6);
	     }
	     else if(transform.localScale.x == 6.5f)
	     {
	         GridUsage = new Grid2x2(5, 5);
	     }
	     else if (transform.localScale.x == 5.0f)
	     {
	         GridUsage = new Grid2x2(4, 4);
	     }
	    else if (transform.localScale.x == 3.5f)
	    {
	        GridUsage = new Grid2x2(3, 3);
	    }
	    else if (transform.localScale.x == 2.0f)
	    {
	        GridUsage = new Grid2x2(2, 2);
	    }
	}
}

/// <summary>Class to deal with  / Objects bigger than a 2x2 grid</summary>
[System.Serializable]
public class Grid2x2
{
    /// <summary>
    /// Footprint in tiles across and down.
    /// </summary>
    public int W;
    public int H;
    public Grid2x2(int w, int h)
    {
        W = w;
        H = h;
    }
}
