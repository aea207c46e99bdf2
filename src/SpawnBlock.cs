/*
 * Asset for one terrain cell: its object slots, its origin and the prefabs TerrainSpawner picks
 * from.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewBlock", menuName = "Block")]
public class SpawnBlock : ScriptableObject
{
    public SpawnObj[] objs;
    public Vector2 blockOrigin;
    public List<GameObject> prefabs;
}
