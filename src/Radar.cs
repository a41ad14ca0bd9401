/*
 * Places a copy of the blip prefab at each active Enemy-tagged object when it starts, and keeps
 * the copies in a list, so DestroypreviousRadarPrefabs can remove them all and empty the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Radar : MonoBehaviour
{
    public GameObject radarPrefab; // the blip shown for an enemy
    List<GameObject> radarPrefabs = new List<GameObject>();

    void Start()
    {
        CreateRadarPrefabs();
    }

    public void CreateRadarPrefabs()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            GameObject blip = Instantiate(radarPrefab);
            blip.transform.position = enemy.transform.position;
            radarPrefabs.Add(blip);
        }
    }

    public void DestroypreviousRadarPrefabs()
    {
        foreach (GameObject blip in radarPrefabs)
        {
            Destroy(blip);
        }
        radarPrefabs.Clear();
    }
}
