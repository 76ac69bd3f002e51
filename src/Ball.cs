using UnityEngine;

/// <summary>
/// A ball of the block breaker: still until launched; lost when it enters the dead zone, the only
/// trigger on the board.
/// </summary>
[RequireComponent (typeof (Rigidbody))]
public class Ball : MonoBehaviour {
    public Vector3 LaunchVelocity = new Vector3 (2f, 6f, 0f);

    public void Launch () {
        GetComponent<Rigidbody> ().velocity = LaunchVelocity;
    }

    void OnTriggerEnter (Collider other) {
        Destroy (gameObject);
    }
}
