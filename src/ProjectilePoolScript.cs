using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool grows on demand and never destroys a projectile itself. Any inactive projectile counts
/// as free.
/// </summary>
public class ProjectilePoolScript : MonoBehaviour
{
    [SerializeField]
    private GameObject projectilePrefab;
    [SerializeField]
    private int startPool;
    private List<GameObject> projectiles = new List<GameObject>();

    private void Start()
    {
        for (int i = 0; i < startPool; i++)
        {
            var spawnedProjectile = Instantiate(projectilePrefab);
            spawnedProjectile.SetActive(false);
            projectiles.Add(spawnedProjectile);
        }
    }

    public GameObject GetProjectile()
    {
        GameObject projectile = null;
        // A projectile destroyed with an object it was stuck to leaves the pool.
        projectiles.RemoveAll(p => p == null);

        // The first projectile whose own active flag is off is reused.
        foreach (var projectileGO in projectiles)
        {
            if (!projectileGO.activeSelf)
            {
                projectile = projectileGO;
                break;
            }
        }

        if (projectile == null)
        {
            projectile = SpawnProjectile();
        }

        // Projectiles get parented to whatever they hit, so detaching and resetting scale undoes
        // that before reuse.
        projectile.transform.SetParent(null);
        projectile.transform.localScale = Vector3.one;
        projectile.SetActive(true);

        return projectile;
    }

    GameObject SpawnProjectile()
    {
        var spawnedProjectile = Instantiate(projectilePrefab);
        // It starts inactive like the preloaded ones, and GetProjectile activates it.
        spawnedProjectile.SetActive(false);
        projectiles.Add(spawnedProjectile);

        return spawnedProjectile;
    }
}
