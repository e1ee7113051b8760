/*
 * Keeps the list of living adepts as a scene-wide singleton. CreateAdept instantiates the prefab,
 * reserves an ellipse checkpoint for it, records it and hands it to the spawner. KillAdept undoes
 * those steps and then asks the GameManager to check the adepts again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdeptFactory : MonoBehaviour {
    
    public GameObject adeptPrefab;
    public AdeptSpawner adeptSpawner;

    private List<Adept> population;

    static AdeptFactory _instance;
    public static AdeptFactory instance
    {
        get
        {
            return _instance;
        }
    }

    public Sprite[] maskSprites;

    void Awake()
    {
        _instance = this;
        population = new List<Adept>();
    }

    public void CreateAdept()
    {
        var adept = Instantiate(adeptPrefab).GetComponent<Adept>();
        adept.targetCheckpoint = Ellipse.instance.AddEllipseCkpt();
        population.Add(adept);
        adeptSpawner.SpawnAdept(adept);
    }

    public void KillAdept(Adept adept)
    {
        population.Remove(adept);
        Ellipse.instance.RemoveEllipseCkpt(adept.targetCheckpoint);
        Destroy(adept.gameObject);


        // Called after the removal so that GetAliveAdepts already reflects the death.
        GameManager.instance.CheckAdepts();
    }

    public int GetAliveAdepts()
    {
        return population.Count;
    }
}
