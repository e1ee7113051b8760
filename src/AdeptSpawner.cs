/*
 * Places each new adept at the spawn point and sends it walking to the ellipse, while a counter
 * cycles through the Transforms under this object, wrapping back to zero.
 */
using UnityEngine;

public class AdeptSpawner : MonoBehaviour {
    
    private Transform[] spawnPoints;
    public Transform spawnPoint;

    int spawnIndex = 0;

    void Awake()
    {
        // GetComponentsInChildren also returns this object's own Transform.
        spawnPoints = GetComponentsInChildren<Transform>();
    }


	public void SpawnAdept(Adept adept)
    {
        Transform nextSpawnPoint = spawnPoints[spawnIndex];
        spawnIndex++;
        if (spawnIndex == spawnPoints.Length)
        {
            spawnIndex = 0;
        }

        adept.transform.position = spawnPoint.position;
        adept.GoToEllipse();
        
    }
}
