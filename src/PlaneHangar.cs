/*
 * Keeps up to maxPlanes planes alive by spawning random prefabs from avaliblePlanes at the hangar,
 * one at a time after a random wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneHangar : MonoBehaviour
{
    public List<GameObject> avaliblePlanes;
    public List<GameObject> currentPlanes;
    public int maxPlanes;

    public float minTimeBetween;
    bool Spawning;

    void Update()
    {   
        // Destroyed objects compare equal to null in Unity, so this prunes planes that have died.
        if (currentPlanes.Exists(plane => plane == null))
        {
            currentPlanes.RemoveAll(plane => plane == null);
        }
        if (currentPlanes.Count < maxPlanes && !Spawning)
        {
            StartCoroutine(SpawnPlane());
        }
    }
    IEnumerator SpawnPlane()
    {
        // Set before the wait so Update does not start a second coroutine meanwhile.
        Spawning = true;
        // The int overload gives 0 to 4, so the wait is minTimeBetween plus up to 4 whole seconds.
        float timeTowait = minTimeBetween + Random.Range(0, 5);
        yield return new WaitForSeconds(timeTowait);
        GameObject newPlane = Instantiate(avaliblePlanes[Random.Range(0, avaliblePlanes.Count)], gameObject.transform.position, gameObject.transform.rotation);
        currentPlanes.Add(newPlane);
        // Each spawned prefab needs a BasicPlaneFollow; the speed boost is between 0.1 and 0.9.
        newPlane.GetComponent<BasicPlaneFollow>().flySpeed += Random.Range(0.1f, 0.9f);
        Spawning = false;
    }
}
