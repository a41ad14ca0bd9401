using UnityEngine;
using System;

public class GameController : MonoBehaviour
{
    public static int enemyDeathCounter; //track how many enemies killed
    public static int waveIndexCounter; // count enemy waves
    public static int enemiesShouldDie; // track what enemies are shouldbe killed : set in start()

    public static float playerHealthBarWidth;

    public GameObject player;
    public GameObject playerRadarScript;
    public GameObject[] playerPosition;
    public GameObject[] enemyPackToInstantiate01;
    public GameObject[] enemyPackToInstantiate02;
    GameObject[] enemiesPackToLoad;
    int enemiesGenerated; // take total enemies generated! //  enemiesShouldDie = 10 enemiesGenerated = 3 ; now generate 10-3 enemies!
    int generatedInThisWave; // track the counter in order to track enemiesGenerated  , reset it only when reset waveIndexCounter
    
    GameObject[] spawnThisEnemyPack; // spawn this enemy pack in wave of enemies

    public GameObject minimap;
    public Light mainlight;
    public GameObject bgmusic,bgmusic2;
    // Use this for initialization


    void Awake()
    {
		if (PlayerPrefs.GetInt ("music") == 1) {
			bgmusic.SetActive(true);
            bgmusic2.SetActive(true);
		}
		else{
			bgmusic.SetActive(false);
            bgmusic2.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("minimap") == 2) {
			minimap.SetActive(false);
		}
		else{
			minimap.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("Quality") == 1) {
			mainlight.intensity = 0.6f;
			mainlight.shadows= LightShadows.Soft;
		}
		else{
			mainlight.intensity = 0.1f;
			mainlight.shadows= LightShadows.None;
		}
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {

        enemyDeathCounter = 0;
        waveIndexCounter = 0;
        enemiesGenerated = 0;
        generatedInThisWave = 0;
        if (PlayerPrefs.GetInt("currentLevel") <= 10)
        {
            enemiesShouldDie = (PlayerPrefs.GetInt("currentLevel") == 1 ? (6) : (6 + 1 * ((PlayerPrefs.GetInt("currentLevel")) - 3) + 2));
        }
        else
        {
            enemiesShouldDie = 15 + (((PlayerPrefs.GetInt("currentLevel") - 1) + 2));
        }

        // calculate healthbar percentage  250-------0

        playerHealthBarWidth = 250;


        if (PlayerPrefs.GetInt("currentLevel") % 2 ==0 )
        {
            spawnThisEnemyPack = enemyPackToInstantiate02;
        }
        else
        {
            spawnThisEnemyPack = enemyPackToInstantiate01;
        }

        spawnEnemies(spawnThisEnemyPack);
        
        if (PlayerPrefs.GetInt("currentLevel")-1 > 10)
        {
            player.transform.position = playerPosition[PlayerPrefs.GetInt("currentLevel") - 1 - 10].transform.position;
        }
        else
        {
            player.transform.position = playerPosition[PlayerPrefs.GetInt("currentLevel")-1].transform.position;
        }

        Invoke("destroyPositionsAfterAllocation", 5.0f);

    }

    void destroyPositionsAfterAllocation()
    {
        for(int i =0; i<playerPosition.Length;i++)
        {
            Destroy(playerPosition[i]); 
        }
    }

    void Update()
    {
        // keep track of tags and time to time spawn wave of enemies to make it more interesting
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
        }


        if (waveIndexCounter == 13)
        {
            waveIndexCounter = 0;
            spawnEnemies(spawnThisEnemyPack);
            // also try to destory all pre pref prefab and recalled this function // just for those enemies which are falling behind or wondring here or there!
            Radar playerRadarScriptComponent = playerRadarScript.GetComponent<Radar>();
            playerRadarScriptComponent.DestroypreviousRadarPrefabs();
            playerRadarScriptComponent.CreateRadarPrefabs();
        }
    }

    void spawnEnemies(GameObject[] enemies)
    {

        for (int i = 0; i < enemies.Length; i++)
        {
            if (i + 1 <= enemiesShouldDie - enemiesGenerated)
            {
                Instantiate(enemies[i]);
                generatedInThisWave++;
            }

            if (i + 1 == enemies.Length)
            {
                enemiesGenerated = enemiesGenerated + generatedInThisWave;
                generatedInThisWave = 0;
            }
        }
     
    }
}
