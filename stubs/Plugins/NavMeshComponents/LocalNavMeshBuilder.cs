// Stand-in for LocalNavMeshBuilder, the NavMeshComponents helper that rebuilds the navigation mesh
// around the map while it shrinks. A plain stand-in: the engine stand-in's NavMeshAgent drives
// straight to its destination on the map plane and needs no baked mesh, so nothing is rebuilt;
// only the two settings the game writes are kept.
using UnityEngine;

public class LocalNavMeshBuilder : MonoBehaviour
{
    /// <summary>
    /// When true the periodic rebuild is paused (the game sets it while the map is not changing).
    /// </summary>
    public bool disableDymicNavMesh = false;

    /// <summary>
    /// Seconds between rebuilds.
    /// </summary>
    public float updateTimeDuration = 1.5f;
}
