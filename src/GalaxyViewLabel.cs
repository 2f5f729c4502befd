/*
 * On Start, rotates the label 90° on X and shows SystemName in its TextMesh.
 */
using UnityEngine;

public class GalaxyViewLabel : MonoBehaviour
{
    public string SystemName;

    // Use this for initialization
    void Start ()
    {
        this.transform.Rotate(new Vector3(90, 0, 0));
        GetComponent<TextMesh>().text = this.SystemName;
    }
}
