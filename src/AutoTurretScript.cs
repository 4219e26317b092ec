/*
 * Runs an automatic turret as a chain of coroutines. Idle sweeps the hub until the target is seen
 * inside spotAngle, then starts Track. Track aims the hub and barrel each frame; once the target
 * is lost it waits deaggressionDelay, retracts and starts Idle again, so only one of the two runs
 * at a time. Track drives the Fire property, which starts or stops the Firing coroutine. Firing
 * charges up, then pulls projectiles from the pool and launches them from the sockets in turn.
 * Each state sets the spot light, the emission material and any plane-light renderers to its own
 * color.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using AC;

public class AutoTurretScript : MonoBehaviour {

    #region Turret Transforms

    [SerializeField][Header("Turret Transforms")]
    private Transform hub;
    [SerializeField]
    private Transform barrel;
    /// <summary>
    /// spotPoint is the origin of the sight ray, and its forward axis is the reference for both the
    /// sight cone and the fire cone.
    /// </summary>
    [SerializeField]
    private Transform spotPoint;
    /// <summary>
    /// Muzzle points that Firing cycles through; their order is reshuffled at the start of every
    /// firing run.
    /// </summary>
    [SerializeField]
    private Transform[] sockets;

    #endregion

    #region Turret components

    [SerializeField][Header("Turret components")]
    private Light spotLight;
    [SerializeField]
    private ProjectilePoolScript pool;

    #endregion

    #region Turret settings
    [Header("Turret settings")]
    [Range(0, 180)]
    [SerializeField]
    private float barrelRotationSpeed;
    [SerializeField]
    [Range(0, 360)]
    private float idleRotationSpeed;
    /// <summary>
    /// Half-width of the idle sweep on each side of zero local yaw; exactly 360 switches Idle to
    /// continuous spinning instead of sweeping.
    /// </summary>
    [SerializeField]
    [Range(0, 360)]
    private float idleRotationRange;
    /// <summary>
    /// Cone used only by Idle to spot the target; Track calls IsOnSight with its 180-degree
    /// default, so once spotted the target is held much more widely.
    /// </summary>
    [SerializeField]
    [Range(0, 180)]
    private float spotAngle;
    /// <summary>
    /// Seconds waited between shots, so a larger value fires more slowly.
    /// </summary>
    [SerializeField]
    private float fireRate;

    [Space]
    [SerializeField]
    private float trackRotationSpeed;
    [SerializeField]
    [Range(0, 180)]
    private float minimumAngleToFire;
    /// <summary>
    /// Seconds of charge colors before Firing switches to aggression colors and starts shooting.
    /// </summary>
    [SerializeField]
    private float aggressionDelay;
    [SerializeField]
    private float deaggressionDelay;

    #endregion

    public ActionList targetHitCuscene;

    /// <summary>
    /// When false, IsOnSight always reports false, so the turret never spots the target and drops
    /// any current track.
    /// </summary>
    public bool CanSeeTarget = true;

    /// <summary>
    /// Length of the sight raycast; a target farther than this is never seen.
    /// </summary>
    public float DistanceAttack = 10;  

    #region Target

    [Header("Target")]
    [SerializeField]
    private GameObject target;
    /// <summary>
    /// Added to the target's position for both the sight check and the aim point, e.g. to aim at a
    /// chest rather than the feet.
    /// </summary>
    [SerializeField]
    private Vector3 aimOffset;

    #endregion

    #region Animator

    [Header("Animator")]
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private string releaseConditionName;
    [SerializeField]
    private string retractConditionName;

    #endregion

    #region Emission\light settings

    /// <summary>
    /// The light colors are not serialized; Awake derives each one from its emission color.
    /// </summary>
    [Header("Light & Emission")]
    private Color idleColorLight;
    [SerializeField][ColorUsage(true, true, 0f, 16, 0.125f, 3)]
    private Color idleColorEmission;
    private Color searchColorLight;
    [ColorUsage(true, true, 0f, 16, 0.125f, 3)]
    [SerializeField]
    private Color searchColorEmission;
    private Color chargeColorLight;
    [ColorUsage(true, true, 0f, 16, 0.125f, 3)]
    [SerializeField]
    private Color chargeColorEmission;
    private Color agressionColorLight;
    [SerializeField]
    [ColorUsage(true, true, 0f, 16, 0.125f, 3)]
    private Color agressionColorEmission;

    [Space]
    [SerializeField]
    private Renderer gameObjectRenderer;
    /// <summary>
    /// Index into the renderer's materials array of the material whose color property is driven.
    /// </summary>
    [SerializeField]
    private int materialIndex;
    /// <summary>
    /// Color property name used both on the emission material and on every plane-light renderer.
    /// </summary>
    [SerializeField]
    private string colorPropertyName;

    #endregion

    #region Audio

    [SerializeField][Header("Audio")]
    private AudioSource aSource;
    [SerializeField]
    private AudioClip spottedClip;
    [SerializeField]
    private AudioClip aggressionStartClip;

    #endregion

    public GameObject PlaneLights;

    private Vector3 lastKnownPosition;

    private bool targetOnSight;
    private bool isFiring;
    private int socketIndex;

    /// <summary>
    /// Handle to the running Firing coroutine, kept so the Fire setter can stop that same instance.
    /// </summary>
    public IEnumerator firing;

    private Material emissionMaterial;

    #region Fire

    /// <summary>
    /// Setting true while not firing starts a new Firing run, and setting false stops it. Assigning
    /// the current value does nothing, so Track can assign it every frame without restarting the
    /// charge phase.
    /// </summary>
    public bool Fire
    {
        get { return isFiring; }
        set
        {
            if (value != isFiring)
            {
                if (value)
                {
                    firing = Firing();
                    StartCoroutine(firing);
                }
                else
                {
                    StopCoroutine(firing);
                }
            }
            isFiring = value;
        }
    }

    #endregion

    #region Lifecycle

    private void Awake()
    {
        socketIndex = 0;

        // Renderer.materials returns this renderer's own material instances, so the color changes
        // below do not affect other objects sharing the asset.
        emissionMaterial = gameObjectRenderer.materials[materialIndex];
        emissionMaterial.EnableKeyword("_EMISSION");

        // Each light color is its emission color divided by its largest channel, so its brightest
        // channel becomes 1; e.g. emission (4, 2, 0) gives light (1, 0.5, 0).
        var maxValueIdle = idleColorEmission.maxColorComponent;
        var maxValueSearch = searchColorEmission.maxColorComponent;
        var maxValueCharge = chargeColorEmission.maxColorComponent;
        var maxValueAgression = agressionColorEmission.maxColorComponent;

        idleColorLight = new Color(idleColorEmission.r / maxValueIdle, idleColorEmission.g / maxValueIdle, idleColorEmission.b / maxValueIdle);
        searchColorLight = new Color(searchColorEmission.r / maxValueSearch, searchColorEmission.g / maxValueSearch, searchColorEmission.b / maxValueSearch);
        chargeColorLight = new Color(chargeColorEmission.r / maxValueCharge, chargeColorEmission.g / maxValueCharge, chargeColorEmission.b / maxValueCharge);
        agressionColorLight = new Color(agressionColorEmission.r / maxValueAgression, agressionColorEmission.g / maxValueAgression, agressionColorEmission.b / maxValueAgression);

        // The light stays off only while the component is disabled; for an enabled component
        // OnEnable runs right after Awake and turns it on.
        spotLight.enabled = false;

        emissionMaterial.SetColor(colorPropertyName, Color.black);
    }

    private void OnEnable()
    {
        // Every enable restarts from the idle state, whatever state the turret was in when
        // disabled.
        StartCoroutine(Idle());

        spotLight.enabled = true;

        if (PlaneLights != null) { PlaneLights.SetActive(true); }
    }

    private void OnDisable()
    {
        // Reset through the setter before StopAllCoroutines so isFiring goes back to false;
        // otherwise after re-enabling, Fire = true would be ignored and no new Firing would start.
        Fire = false;

        StopAllCoroutines();

        spotLight.enabled = false;

        if (PlaneLights != null) { PlaneLights.SetActive(false); }

        emissionMaterial.SetColor(colorPropertyName, Color.black);
    }

    public void SetColorPlaneLights(Color color)
    {
        if (PlaneLights != null)
        {
            // Passing true also includes inactive children, and each .material access gives that
            // renderer its own instance.
            foreach (var meshRenderer in PlaneLights.GetComponentsInChildren<MeshRenderer>(true))
            {
                meshRenderer.material.SetColor(colorPropertyName, color);
            }
        }
    }
    #endregion

    #region Behaviour

    private IEnumerator Idle() //Idle behaviour
    {
        spotLight.color = idleColorLight;

        emissionMaterial.SetColor(colorPropertyName, idleColorEmission);
        SetColorPlaneLights(idleColorEmission);

        // The sweep starts from the hub's current yaw, so it continues from wherever Track left
        // the hub.
        var idleHubRotation = hub.localRotation.eulerAngles.y;

        // rotDir is +1 or -1 from the sign of the dot product. When the hub's right axis is
        // exactly perpendicular to the turret's forward it is 0, and a random direction is chosen
        // instead: the integer Range returns 0 or 1, mapped to -1 or +1.
        int rotDir = Vector3.Dot(transform.forward, hub.transform.right).CompareTo(0);
        if (rotDir == 0)
        {
            rotDir = Mathf.RoundToInt(UnityEngine.Random.Range(0, 2)) * 2 - 1;
        }

        // Maps Unity's 0..360 euler yaw to -180..180, e.g. 300 becomes -60, so it can be compared
        // with the signed sweep range.
        if (idleHubRotation > 180)
        {
            idleHubRotation = -(360 - idleHubRotation);
        }

        if (idleRotationRange != 360)
        {
            while (!IsOnSight(target, spotAngle))
            {
                //Turret hub rotation

                idleHubRotation += idleRotationSpeed * Time.deltaTime * rotDir;
                // Direction flips only when the yaw is past the range and still moving outward.
                // With range 45, yaw 46 and rotDir +1 it flips to -1; on the next frame yaw is
                // still above 45 but its sign no longer equals rotDir, so it does not flip back
                // and jitter.
                if (Mathf.Abs(idleHubRotation) >= Mathf.Abs(idleRotationRange))
                {
                    if (idleHubRotation.CompareTo(0) == rotDir)
                    {
                        rotDir *= -1;
                    }
                }

                // Writing the whole local rotation also clears any pitch or roll Track left on the
                // hub.
                hub.localRotation = Quaternion.Euler(0, idleHubRotation, 0);

                //Turret barrel rotation

                barrel.localRotation =
                    Quaternion.Lerp(barrel.localRotation, Quaternion.identity, barrelRotationSpeed * Time.deltaTime);

                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            while (!IsOnSight(target, spotAngle))
            {
                //Turret hub rotation

                hub.Rotate(Vector3.up * idleRotationSpeed * Time.deltaTime * rotDir);

                //Turret barrel rotation

                barrel.localRotation =
                    Quaternion.Lerp(barrel.localRotation, Quaternion.identity, barrelRotationSpeed * Time.deltaTime);

                yield return new WaitForEndOfFrame();
            }
        }
        // Idle ends only by handing over to Track, and Track ends only by handing back, which
        // keeps exactly one behaviour coroutine alive.
        StartCoroutine(Track());
    }

    private IEnumerator Track()//Target track
    {
        aSource.clip = spottedClip;
        aSource.Play();

        animator.SetBool(retractConditionName, false);
        animator.SetBool(releaseConditionName, true);

        spotLight.color = searchColorLight;

        emissionMaterial.SetColor(colorPropertyName, searchColorEmission);
        SetColorPlaneLights(searchColorEmission);

        // Uses the default 180-degree cone, so tracking continues while the ray still reaches the
        // target even far outside spotAngle.
        while (IsOnSight(target))
        {
            // Direction from spotPoint, used below only for the fire-angle test; the aim itself
            // uses lastKnownPosition.
            var enemyVector = target.transform.position - spotPoint.position + aimOffset;

            lastKnownPosition = target.transform.position + aimOffset;

            // The hub turns its world rotation part of the way toward the target and then keeps
            // only the new local yaw, restoring the old local pitch and roll, so it turns only
            // about its own up axis.
            var tmpRotation = hub.localRotation;
            var targetPointTurret = (lastKnownPosition - hub.position).normalized;
            var targetRotationTurret = Quaternion.LookRotation(targetPointTurret, transform.up);
            hub.rotation = Quaternion.Lerp(hub.rotation, targetRotationTurret, Time.deltaTime * trackRotationSpeed);

            hub.localRotation = Quaternion.Euler(tmpRotation.eulerAngles.x, hub.localRotation.eulerAngles.y, tmpRotation.eulerAngles.z);

            // The barrel does the same but keeps only the new local pitch, so hub yaw and barrel
            // pitch together make up the aim.
            tmpRotation = barrel.transform.localRotation;
            var targetPointBarrels = (lastKnownPosition - barrel.transform.position).normalized;
            var targetRotationBarrels = Quaternion.LookRotation(targetPointBarrels, hub.transform.up);
            barrel.transform.rotation =
                Quaternion.Lerp(barrel.transform.rotation, targetRotationBarrels, Time.deltaTime * trackRotationSpeed);

            barrel.transform.localRotation = Quaternion.Euler(barrel.transform.localRotation.eulerAngles.x,
                tmpRotation.eulerAngles.y,
                tmpRotation.eulerAngles.z);

            // Firing is requested only while spotPoint's forward axis points within
            // minimumAngleToFire degrees of the target.
            if (Vector3.Angle(enemyVector.normalized, spotPoint.forward) < minimumAngleToFire)
            {
                Fire = true;
            }
            else
            {
                Fire = false;
            }

            yield return new WaitForEndOfFrame();
        }

        // Colors are reset to search because Firing may have left charge or aggression colors set.
        spotLight.color = searchColorLight;

        emissionMaterial.SetColor(colorPropertyName, searchColorEmission);
        SetColorPlaneLights(searchColorEmission);

        Fire = false;
        // Firing has already stopped before this delay; the turret stays released and does not
        // check sight again until Idle restarts.
        yield return new WaitForSeconds(deaggressionDelay);

        animator.SetBool(releaseConditionName, false);
        animator.SetBool(retractConditionName, true);

        StartCoroutine(Idle());
    }

    private IEnumerator Firing()//Firing
    {
        spotLight.color = chargeColorLight;

        emissionMaterial.SetColor(colorPropertyName, chargeColorEmission);
        SetColorPlaneLights(chargeColorEmission);

        // The charge phase takes aggressionDelay seconds, and the aggression clip then plays in
        // full before the first shot.
        yield return new WaitForSeconds(aggressionDelay);

        spotLight.color = agressionColorLight;

        emissionMaterial.SetColor(colorPropertyName, agressionColorEmission);
        SetColorPlaneLights(agressionColorEmission);

        aSource.clip = aggressionStartClip;
        aSource.Play();

        yield return new WaitForSeconds(aggressionStartClip.length);

        // Ordering by a fresh random Guid per element shuffles the sockets; socketIndex is not
        // reset, so the cycle continues from its old position in the new order.
        sockets = sockets.OrderBy(s => System.Guid.NewGuid()).ToArray();

        while (true)
        {
            var projectile = pool.GetProjectile(); //Grab projectile from pool
                var rndSocketIndex = UnityEngine.Random.Range(0, sockets.Length);
            projectile.transform.position = sockets[socketIndex].transform.position; //Assign transform position
            projectile.transform.rotation = sockets[socketIndex].transform.rotation; //Assign transform rotation

            var pScript = projectile.GetComponent<ProjectileScript>(); //Get projectile script
                pScript.Shoot(sockets[socketIndex], target); //Initialize it
                // A handler is added on every shot; ProjectileScript clears all handlers when it
                // deactivates, so a reused projectile does not keep ones from earlier shots.
                pScript.TargetHitEvent += (PScriptOnTargetHitEvent); //Register event

                // Advances and wraps the socket index; with 3 sockets it runs 0, 1, 2, 0.
                socketIndex = ++socketIndex != sockets.Length ? socketIndex : 0; //Assign next socket ( 0 if index = Length - 1)

            yield return new WaitForSeconds(fireRate); //Wait for next fire
        }
    }

    /// <summary>
    /// Runs the assigned ActionList each time any projectile reports hitting the target.
    /// </summary>
    private void PScriptOnTargetHitEvent()
    {
        targetHitCuscene.Interact();
    }

    #endregion

    #region Check target
    /// <summary>
    /// Layers whose colliders count as the target when hit by the sight ray.
    /// </summary>
    public LayerMask LayerHitMask;

    /// <summary>
    /// True only if the first collider the ray hits within DistanceAttack belongs to targetGO
    /// itself, on a layer in LayerHitMask, and the target lies less than angle degrees from
    /// spotPoint's forward. A collider on a child object does not count. For layer 8 the mask test
    /// is 1 &lt;&lt; 8 = 256 ANDed with the mask. CanSeeTarget can still force false afterwards.
    /// </summary>
    private bool IsOnSight(GameObject targetGO, float angle = 180)
    {
        var enemyVector = targetGO.transform.position - spotPoint.position + aimOffset;

        RaycastHit raycastHit;

        bool result = false;

        if (Physics.Raycast(spotPoint.position, enemyVector.normalized, out raycastHit,DistanceAttack) && raycastHit.collider.gameObject == targetGO
            && (1 << raycastHit.collider.gameObject.layer & LayerHitMask.value) > 0  &&
                Vector3.Angle(enemyVector, spotPoint.forward) < angle)
        {
            result = true;
        }

        if (CanSeeTarget)
            return result;
        else
            return false;
    }

    #endregion
}
