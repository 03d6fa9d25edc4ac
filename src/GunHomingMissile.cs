using UnityEngine;

/// <summary>
/// Pooled missile: Reset must be called on every fetch so the aim marker count and target start
/// fresh.
/// </summary>
[RequireComponent (typeof(PoolItem))]
[RequireComponent (typeof(Rigidbody))]
public class GunHomingMissile : GunBulletBase {
    // Public variables.
    public float forwardSpeed = 100;
    public float rotationSpeed = 5;
    public float startDelay = 1;	// Time to wait before tracking the target.
    public float lifeTime = 10;

    // Private variables.
    float delay;
    Transform target;
    AimMissileController aimController;
    Quaternion toRotation;

    Pool pool;
    PoolItem poolItem;

    /// <summary>
    /// Looks up the scene's Pool by tag once, since Explode returns smoke and the missile through
    /// it.
    /// </summary>
    void Awake() {
        poolItem = GetComponent<PoolItem>();
        pool = GameObject.FindGameObjectWithTag("Pool").GetComponent<Pool>();
    }



    /**
	 * Reset any variables as though the object is freshly spawned.
	 * 
	 * @param   target  Object to track.
	 */
    public void Reset(Transform target) {
        // A reused missile may still hold the previous target's aim controller; release it first
        // so its aimed count is not left raised.
        if (aimController != null) {
            DecreaseRefCounting();
        }

        // Reset variables.
        delay = 0;
        this.target = target;

        // Reset rigidbody.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Increase reference counting of the AimMissileController.
        Transform aim = target.Find("AimMissile");
        if (aim != null) {
            aimController = aim.GetComponent<AimMissileController>();
            aimController.SetAimed(true);
        }
    }


    void DecreaseRefCounting() {
        aimController.SetAimed(false);
        aimController = null;
    }



    /// <summary>
    /// Thrust is applied in local forward, so turning in Update bends the flight path rather than
    /// the velocity directly.
    /// </summary>
    void FixedUpdate() {
        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * forwardSpeed);
    }



    void Update() {
        delay += Time.deltaTime;

        // Check if we have a target and is past the startDelay.
        if (delay >= startDelay && target != null) {
            // Rotate.
            Vector3 relativePos = target.position - transform.position;
            Quaternion toRotation = Quaternion.LookRotation(relativePos);
            // Slerp by deltaTime * rotationSpeed is an eased turn, not a fixed rate: at 5 and 60
            // fps it closes about 8% of the angle each frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * rotationSpeed);
        }

        // Check if the missile needs to be destroyed by destructor.
        if (delay >= lifeTime) {
            Explode(transform.position);
        }
    }



    void OnCollisionEnter(Collision collision) {
        base.OnCollisionEnter(collision);

        // Uses the first contact point as the blast centre.
        Explode(collision.contacts[0].point);

        // Camera shake.
        Camera.main.GetComponent<CameraController>().Shake(1, 15);
    }


    /// <summary>
    /// Every exit path runs through here so the aim marker is always released before the missile
    /// returns to the pool.
    /// </summary>
    void Explode(Vector3 pos) {
        // Decrease aim missile reference counting.
        if (aimController != null) {
            DecreaseRefCounting();
        }

        // Spawn smoke
        int particleAmt = Random.Range(4, 6);
        for (int i = 0; i < particleAmt; ++i) {
            // Int Random.Range excludes the upper bound, giving "Smoke000" or "Smoke001"; a null
            // fetch, such as an empty pool, is skipped.
            GameObject smoke = pool.Fetch(string.Format("Smoke{0:000}", Random.Range(0, 2)));
            if (smoke != null) {
                smoke.transform.position = pos;
                // Smoke is pushed along the missile's heading plus random spread, scaled to 40.
                Vector3 force = (GetComponent<Rigidbody>().velocity.normalized + Random.insideUnitSphere) * 40;
                smoke.GetComponent<Rigidbody>().velocity = force;
            }
        }

        // Spawn explosion sound.
        GameObject.Find("Global").GetComponent<Global>().AudioMgr.PlaySound(
            string.Format("Explosion{0:000}", Random.Range(0, 4)));


        // Destroy the missile.
        poolItem.ReturnToPool();
    }
}
