using UnityEngine;

public class AdeptSpawner : MonoBehaviour {
    
    private Transform[] spawnPoints;
    public Transform spawnPoint;

    int CONT = 0;

    void Awake()
    {
        spawnPoints = GetComponentsInChildren<Transform>();
    }


	public void SpawnAdept(Adept adept)
    {
        Transform nextSpawnPoint = spawnPoints[CONT];
        CONT++;
        // The index wraps to 0 after the last entry; the array includes this object's own
        // transform.
        if (CONT == spawnPoints.Length)
        {
            CONT = 0;
        }

        adept.transform.position = spawnPoint.position;
        adept.GoToEllipse();
        
    }
}
