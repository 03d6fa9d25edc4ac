/*
 * Pushes the body along gravity every physics step with an extra force that is computed once, at
 * start.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class GunShell : MonoBehaviour {
    // Public variables.
    public float gravityMultiplier = 5;

    // Private variables.
    private Vector3 force;



    void Start() {
        // Multiplying by mass makes the added acceleration equal gravity times the multiplier,
        // whatever the body's mass.
        force = Physics.gravity * gravityMultiplier * GetComponent<Rigidbody>().mass;
    }



    void FixedUpdate() {
        GetComponent<Rigidbody>().AddForce(force);
    }
}
