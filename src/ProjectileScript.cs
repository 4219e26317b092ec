/*
 * Moves a pooled projectile along its forward axis, casting a short ray ahead each frame. On a hit
 * it raises TargetHitEvent if the struck object is the given target. On the next frame it pushes
 * any rigidbody, hides its children, sticks to the hit object and shows its impact effect. Shoot
 * resets the state before each flight, and DisableProjectile deactivates the object so the pool
 * can reuse it.
 */
using System;
using UnityEngine;

public class ProjectileScript : MonoBehaviour
{
    #region FX
    [SerializeField][Header("FX")]
    private GameObject[] impacts; //Array of possible impact prefabs
    [SerializeField]
    private GameObject[] muzzles; //Same stuff for muzzles
    #endregion

    #region Projectile settings
    [Header("Projectile settings")]
    [SerializeField]
    private float projectileSpeed;
    [SerializeField]
    private float imactForce;
    [SerializeField]
    private float maxLifeTime;
    [SerializeField]
    private float hitOffset;
    #endregion

    private GameObject impact;

    private GameObject muzzle;
    private bool isHit;
    private bool isFXSpawned;

    private RaycastHit hitPoint;

    private float lifeTime;

    private GameObject target;

    public event Action TargetHitEvent;

    private void Awake()
    {
        // One impact and one muzzle variant are picked at random once per projectile instance and
        // reused for every later shot.
        impact = Instantiate(impacts[UnityEngine.Random.Range(0, impacts.Length)]); //Instantiate random impact prefab .
        impact.SetActive(false);
        impact.transform.SetParent(transform);
        impact.transform.localPosition = Vector3.zero;

        muzzle = Instantiate(muzzles[UnityEngine.Random.Range(0, muzzles.Length)]);
        muzzle.SetActive(false);
        muzzle.transform.SetParent(transform);
        muzzle.transform.localPosition = Vector3.zero;
    }

    void OnEnable()
    {

    }

    public void Shoot(Transform shootSpot, GameObject turretTarget)
    {
        isHit = false;
        isFXSpawned = false;
        lifeTime = 0;
        // Clearing the old hit keeps a reused projectile from applying force to the rigidbody it
        // struck last time.
        hitPoint = new RaycastHit();

        target = turretTarget;

        // Re-shows any children hidden by the last hit; the muzzle is activated separately because
        // after the first shot it is parented to a socket, not to this object.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
        impact.SetActive(false);


        //Assign new parent to the muzzle and enable it
        //Reason: do not want all muzzles to follow the projectile
        muzzle.SetActive(true);
        // Parented to the socket so the muzzle flash stays at the barrel instead of travelling
        // with the projectile.
        muzzle.transform.SetParent(shootSpot);
        muzzle.transform.localPosition = Vector3.zero;
        muzzle.transform.rotation = shootSpot.rotation;

        this.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (isHit)
        {
            if (!isFXSpawned) //Spawned hit effect
            {
                if (hitPoint.rigidbody != null)
                {
                    // VelocityChange adds imactForce directly as velocity at the hit point,
                    // ignoring the body's mass.
                    hitPoint.rigidbody.AddForceAtPosition(transform.forward * imactForce, hitPoint.point, ForceMode.VelocityChange); //Apply rigidbody force
                }

                foreach (Transform child in transform)
                {
                    child.gameObject.SetActive(false);
                }

                // The projectile sticks to the object it hit, so the impact effect follows it if
                // that object moves.
                transform.SetParent(hitPoint.transform);
                impact.transform.position = hitPoint.point - transform.forward * hitOffset;
                impact.SetActive(true);

                isFXSpawned = true;
            }
            else if (!muzzle.activeSelf && !impact.activeSelf)
            {
                DisableProjectile();
            }
        }
        else
        {
            var frameMove = transform.forward * Time.deltaTime * projectileSpeed;
            // Checks twice this frame's travel distance ahead so that a fast projectile does not
            // pass through thin colliders between frames.
            if (Physics.Raycast(transform.position, transform.forward, out hitPoint, frameMove.magnitude * 2))
            {
                isHit = true;
                // Only the exact target object raises the event; hitting a child collider or
                // another object just plays the impact.
                if (target == hitPoint.collider.gameObject)
                {
                    if(TargetHitEvent != null)
                    {
                        TargetHitEvent();
                    }
                }
            }
            else if (lifeTime > maxLifeTime)
            {
                DisableProjectile();
            }
            // Movement is still applied on the hit frame; the impact is then positioned from the
            // hit point, not from the projectile.
            transform.position += frameMove;
        }
        lifeTime += Time.deltaTime;
    }

    private void DisableProjectile()
    {
        muzzle.SetActive(false);
        // Detached, so it is not destroyed with the object it hit while it waits in the pool.
        transform.SetParent(null);
        // Clearing all subscribers means each flight reports only to the handler added for that
        // shot.
        TargetHitEvent = null;
        gameObject.SetActive(false);
    }
}
