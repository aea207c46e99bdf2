/*
 * Serializable so each slot shows inline in a SpawnBlock's objs array.
 */
using UnityEngine;

[System.Serializable]

public class SpawnObj 
{
    public Vector2 pos;
    public GameObject prefab;
    public int id;
}
