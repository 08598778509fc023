/*
 * After a random 2–6 second delay, drops a bonus bulb every 4–7 seconds, forever. Each bulb starts
 * at y 6 and a random x between -8 and 8, flipped 180° about X.
 */
using UnityEngine;
using System.Collections;

public class SpawnLights : MonoBehaviour {

    public GameObject bonusLight;
    private float bonusLightsWait;

	void Start () {
        StartCoroutine(SpawningLights());
	}
	
    IEnumerator SpawningLights(){
        yield return new WaitForSeconds(Random.Range(2f, 6f));

        while (true){
                bonusLightsWait = Random.Range(4f, 7f);
                Vector3 spawnPosition = new Vector3(Random.Range(-8f, 8f), 6, 0f);
                Quaternion spawnRotation = Quaternion.Euler(180, 0, 0);
                Instantiate(bonusLight, spawnPosition, spawnRotation);
                yield return new WaitForSeconds(bonusLightsWait);
            }
    
    }
}
