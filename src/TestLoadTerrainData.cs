/*
 * Creates a TerrainManager once at start and keeps no reference to it.
 */
using UnityEngine;

public class TestLoadTerrainData : MonoBehaviour
{
    void Start()
    {
        var tm = new TerrainManager();
    }

    void Update()
    {

    }
}
