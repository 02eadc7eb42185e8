/*
 * Stops a fast-moving object from passing through colliders between physics steps. Each step it
 * sphere-casts along the path travelled since the last step, and on hitting an object tagged
 * "bila" it snaps to a point beside that object.
 */
using System;
using UnityEngine;

public class DontGoThroughThings : MonoBehaviour
{

    public bool Active
    {
        get { return active; }
        set { active = value; }
    }

    // layers to check for hit
    public LayerMask layerMask;

    // last position
    Vector3 previousPosition;

    Transform _transform;

    private bool active;

    private float radius;

    private RaycastHit hit;

    void Awake()
    {
        this._transform = transform;
        this.previousPosition = _transform.position;
        this.radius = 0.5f;
        this.active = true;
    }

    void FixedUpdate()
    {
        if(active)
        {
            Vector3 movementThisStep = this._transform.position - previousPosition;
            Vector3 movementDirection = Vector3.Normalize(movementThisStep);

            if (movementThisStep.magnitude > 0)
            {
                // Casts from the last step's position over exactly the distance moved, with the
                // radius set just below 0.5.
                if (Physics.SphereCast(previousPosition, radius - 0.0001f, movementDirection, out hit, movementThisStep.magnitude, layerMask.value))
                {
                    if (hit.collider.gameObject.tag == "bila")
                    {
                        // Mirrors the hit collider's centre through the contact point. For
                        // example, a centre at (1,0,0) and a contact at (0.5,0,0) give (0,0,0).
                        Vector3 thingsHitPoint = hit.point - (hit.collider.transform.position - hit.point);

                        this._transform.position = thingsHitPoint;
                    }
                }
            }

            
        }
        
        
        // This runs even while inactive, so turning the check back on never casts across the whole
        // path travelled while it was off.
        previousPosition = this._transform.position;
    }
}
