/*
 * Spawns small fish forever. Each cycle picks a side at random and places a fish at a random
 * height between -4.5 and 4.5: at x -10 facing right, or at x 10 rotated 180° about Y. It then
 * waits spawnWait plus waveWait before the next cycle.
 */
using UnityEngine;
using System.Collections;

public class SmallFishesSpawn : MonoBehaviour
{
    /// <summary>
    /// spawnWait is public and also exposed through SpawnWait; Start resets it to 0.75.
    /// </summary>
    public static float spawnWait;
    private float startWait;
    private float waveWait;
    public GameObject smallFish;
    public Vector3 spawnValues;
    public int enemyCount;

    public static float SpawnWait
    {
        get
        {
            return spawnWait;
        }
        set
        {
            spawnWait = value;
        }
    }

    void Start()
    {
        spawnWait = 0.75f;
        startWait = 0f;
        waveWait = 0.2f;

        enemyCount = 30;
        StartCoroutine(SpawnWaves());

    }

    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);

        // With the defaults a fish appears about every 0.95 seconds. Since FishMovement destroys
        // each fish after 20 seconds, about 21 are alive at steady state.
        while (true)
        {
            // side is 1 or 2, so one case always runs. The 180° rotation is what makes
            // FishMovement swim that fish left.
            int side = Random.Range(1, 3);
            switch (side)
            {
                case 1:
                    //spawn a fish from left
                    SpawnFish(-10, -10, -4.5f, 4.5f, 0);
                    yield return new WaitForSeconds(spawnWait);
                    yield return new WaitForSeconds(waveWait);
                    break;
                case 2:
                    //spawn a fish from right
                    SpawnFish(10, 10, -4.5f, 4.5f, 180);
                    yield return new WaitForSeconds(spawnWait);
                    yield return new WaitForSeconds(waveWait);
                    break;
            }
            }
    }

    private void SpawnFish(float minX, float maxX, float minY, float maxY, float rotationY)
    {

        // With equal bounds, as passed here for x, Random.Range returns that bound.
        Vector3 spawnPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 0f);
        Quaternion spawnRotation = Quaternion.Euler(0, rotationY, 0);
        Instantiate(smallFish, spawnPosition, spawnRotation);
    }
	
}
