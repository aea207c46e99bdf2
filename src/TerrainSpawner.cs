/*
 * Spawns terrain in 50-unit square cells around a point ahead of the mouse. RoundPos snaps that
 * point to the cell grid and writes the origins of the four cells meeting at that grid corner into
 * currentBlocks, which needs at least four entries. Update fills any origin not yet in pastBlocks
 * through createBlock and records it, so each cell is spawned only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainSpawner : MonoBehaviour
{
    public SpawnBlock justTrees;
    public SpawnBlock wareHouse;
    

    public SpawnBlock[] currentBlocks;
    public List<Vector2> pastBlocks;
    public Camera cam;
    public float SpawnDist;

    // Update is called once per frame
    void Update()
    {
        RoundPos();

        for (int index = 0; index <= 3; index++)
        {
            // Origins are whole multiples of 50, so a revisited cell gives the same Vector2 and is
            // skipped.
            if (!pastBlocks.Contains(currentBlocks[index].blockOrigin))
            {
                createBlock(currentBlocks[index]);
                pastBlocks.Add(currentBlocks[index].blockOrigin);
            }
        }
    }

    public void RoundPos()
    {
        Vector2 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
        Vector2 lookPos = new Vector2(mousePos.x - transform.position.x, mousePos.y - transform.position.y);
        // The offset from the spawner to the mouse is scaled by SpawnDist and added, pushing the
        // point further out in the same direction.
        lookPos = lookPos * SpawnDist;
        mousePos = mousePos + lookPos;

        // Floor snaps down, so (73, -12) becomes (50, -50) and the four origins are (0, -100),
        // (50, -100), (0, -50) and (50, -50).
        Vector2 roundedPosition = new Vector2(Mathf.Floor(mousePos.x / 50), Mathf.Floor(mousePos.y / 50));
        roundedPosition = new Vector2(roundedPosition.x * 50, roundedPosition.y * 50);
        currentBlocks[0].blockOrigin = new Vector2(roundedPosition.x - 50, roundedPosition.y - 50);
        currentBlocks[1].blockOrigin = new Vector2(roundedPosition.x, roundedPosition.y - 50);
        currentBlocks[2].blockOrigin = new Vector2(roundedPosition.x - 50, roundedPosition.y);
        currentBlocks[3].blockOrigin = new Vector2(roundedPosition.x, roundedPosition.y);
    }
    
    public void createBlock(SpawnBlock block)
    {
        Vector2 pos = block.blockOrigin; // get the origin point for the block
        for (int index = 0; index <= block.objs.Length - 1; index++) // for every obj in the block
        {
            // Each slot gets a random point inside the 50 by 50 cell from the origin and a random
            // prefab; the values are stored on the block asset itself.
            block.objs[index].pos = new Vector2(Random.Range(pos.x, pos.x + 50), Random.Range(pos.y, pos.y + 50));
            block.objs[index].prefab = block.prefabs[Random.Range(0,block.prefabs.Count)]; // give them a random position and a random prefab
        }

        for (int index = 0; index <= block.objs.Length - 1; index++) // for each obj in the block
        {
            Instantiate(block.objs[index].prefab, block.objs[index].pos, Quaternion.identity); // skapa den i världen

        }
    }

}
