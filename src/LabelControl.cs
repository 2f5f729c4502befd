/*
 * Keeps the galaxy labels registered by the generator and shows or hides them all by this object's
 * height.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabelControl : MonoBehaviour
{
    public float HideValue;
    public static LabelControl Instance;

    public List<GameObject> GalaxyLabels = new List<GameObject>();

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    public void ShowLabels()
    {
        foreach (var gameObj in GalaxyLabels)
        {
            gameObj.SetActive(true);
        }
    }

    public void HideLabels()
    {
        foreach (var gameObj in GalaxyLabels)
        {
            gameObj.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Above HideValue every label is hidden each frame; _isHidden then stays true, so each
        // later frame at or below it reactivates them all.
        if (this.transform.position.y > HideValue)
        {
            HideLabels();
            _isHidden = true;
        }
        else if (_isHidden)
        {
            ShowLabels();
        }
	}

    private bool _isHidden;
}
