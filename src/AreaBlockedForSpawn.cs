/*
 * Registers this object's transform in StaticDrivingByRoadsPathBuilder.AreasBlockedForSpawn while
 * it is enabled and removes it when it is disabled; any Renderer is destroyed at start so the
 * marker stays invisible.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaBlockedForSpawn : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        if (GetComponent<Renderer>())
        {
            Destroy(GetComponent<Renderer>());
        }
    }

    private void OnEnable()
    {
        StaticDrivingByRoadsPathBuilder.AreasBlockedForSpawn.Add(transform);
        Debug.Log("Add");
    }

    private void OnDisable()
    {
        StaticDrivingByRoadsPathBuilder.AreasBlockedForSpawn.Remove(transform);
        Debug.Log("Remove");
    }
}
