/*
 * Drives hit ripples on a shield mesh's material through a ring of shader vectors named _Pos_0 to
 * _Pos_5. Each hit, whether from a collision contact or a direct OnHit call, writes a local-space
 * position and an alpha into the next slot. Update fades every alpha toward zero and pushes the
 * changed vectors to the material. Start must run before OnHit, since it looks up the material,
 * the mesh and the property IDs.
 */
using UnityEngine;

[AddComponentMenu("Forge3D/Force Field/Force Field")]
public class Forcefield_Mobile : MonoBehaviour
{
    public GameObject shield;

    private Material mat;
    private MeshFilter mesh;

    private int[] shaderPropsID;
    private Vector4[] shaderProps;
    /// <summary>
    /// Number of hit slots, which sizes both arrays and sets how many _Pos_ property names are
    /// looked up.
    /// </summary>
    private int interpolators = 6;
    private int curProp;
    private float curTime;

    [Header("Shield settings:")]
    public float DecaySpeed = 2f;
    public float ReactSpeed = 0.1f;

    [Header("Collision events:")]
    public bool CollisionEnter;

    public bool FixNonUniformScale;

    void Start()
    {
        mat = shield.GetComponent<Renderer>().material;
        mesh = shield.GetComponent<MeshFilter>();
        shaderPropsID = new int[interpolators];
        for (var i = 0; i < interpolators; i++)
        {
            shaderPropsID[i] = Shader.PropertyToID("_Pos_" + i);
        }
        shaderProps = new Vector4[interpolators];
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (CollisionEnter)
        {
            foreach (var contact in collisionInfo.contacts)
            {
                OnHit(contact.point);
            }
        }
    }


    /// <summary>
    /// Public function that can be passed world position
    /// </summary>
    /// <param name="hitPoint">World position of the hit</param>
    /// <param name="hitAlpha">Over-ride hit alpha</param>
    public void OnHit(Vector3 hitPoint, float hitAlpha = 1f)
    {
        // Hits that arrive within ReactSpeed seconds of the last accepted one are dropped; Update
        // advances curTime and this method resets it.
        if (curTime >= ReactSpeed)
        {
            // The point is stored in the mesh's local space, and w carries the hit alpha clamped
            // to 0..1.
            Vector4 pos = mesh.transform.InverseTransformPoint(hitPoint);
            var dist = pos;
            dist.w = Mathf.Clamp(hitAlpha, 0f, 1f);
            shaderProps[curProp] = dist;
            if (FixNonUniformScale)
            {
                if (!Mathf.Approximately(transform.lossyScale.x, transform.lossyScale.y) ||
                    !Mathf.Approximately(transform.lossyScale.y, transform.lossyScale.z) ||
                    !Mathf.Approximately(transform.lossyScale.y, transform.lossyScale.z))
                {
                    shaderProps[curProp].x *= transform.lossyScale.x;
                    shaderProps[curProp].y *= transform.lossyScale.y;
                    shaderProps[curProp].z *= transform.lossyScale.z;
                }
            }
            curTime = 0f;
            curProp++;
            // Wraps back to slot 0, so the seventh accepted hit overwrites the oldest ripple.
            if (curProp == interpolators)
            {
                curProp = 0;
            }
        }
    }

    private void FadeMask()
    {
        for (int i = 0; i < interpolators; i++)
        {
            if (shaderProps[i].w > 0f)
            {
                // Lerping toward a target just below zero lets w actually reach 0 after the clamp
                // instead of approaching it forever. Slots at 0 are skipped and no longer sent to
                // the material.
                shaderProps[i].w = Mathf.Lerp(shaderProps[i].w, -0.0001f, Time.deltaTime*DecaySpeed);
                shaderProps[i].w = Mathf.Clamp(shaderProps[i].w, 0f, 1f);
                mat.SetVector(shaderPropsID[i], shaderProps[i]);
            }
        }
    }

    void Update()
    {
        curTime += Time.deltaTime;
        FadeMask();
    }
}
