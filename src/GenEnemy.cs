/*
 * Spawns enemy waves as children of this spawner, in step with the other GenEnemy spawners under
 * the same root. One second after enabling it runs the levelled mode when the saved Mode is 0,
 * else the endless freestyle mode. In levelled mode each tick spawns one enemy, after building
 * listPath with its route, until every spawner's count is zero and no active EnemyController
 * remains under the parent; then level rises and the wave restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenEnemy : MonoBehaviour
{
    public DataEnemy data;
    /// <summary>
    /// Levelled prefabs: with idEnemy 0 one of the first two entries is chosen at random, otherwise
    /// idEnemy indexes this array directly.
    /// </summary>
    public GameObject[] enemy;
    /// <summary>
    /// Freestyle prefabs; Random.Range(0, 4) picks entries 0 to 3, so at least four are needed, and
    /// entry 3 gets its own speeds.
    /// </summary>
    public GameObject[] enemyFreestyle;

    public int level;

    public float speedMove;
    public int index;
    public bool isQueue;
    public int count;
    public Path path;
    /// <summary>
    /// Route of the enemy being spawned, rebuilt for each Spawn and cleared after the tick's delay.
    /// </summary>
    public List<Vector3> listPath = new List<Vector3>();

    private float height, width;
    public GenEnemy[] genEnemys;
    /// <summary>
    /// Chooses the freestyle start delay: 2 seconds for Id 0, 4 for any other value.
    /// </summary>
    public int Id;
    
    private void Awake() {
        height = Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        width = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
    }

    private void OnEnable() {
        Invoke("CallSetupEnemy", 1);
    }
    public void CallSetupEnemy()
    {
        genEnemys = transform.root.GetComponentsInChildren<GenEnemy>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset Mode runs the levelled
        // waves.
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
            StartCoroutine(SetupEnemy());
        }
        else
        {
            StartCoroutine(SetupEnemyFreestyle());
        }
    }

    IEnumerator SetupEnemy()
    {
        // Needs at least two GenEnemy under the root; a spawner that is ahead waits here until the
        // other catches up on level.
        yield return new WaitUntil(() => 
        {
            return genEnemys[0].level == genEnemys[1].level;
        });
        
        // Running past the last configured level wins the game; isEndGame then ends this coroutine
        // after the half-second pause below.
        if (data.count.Count <= level)
        {
            Manager.Instance.isEndGame = true;
            UIManager.Instance.OnWinGame();
        }
        else
        {
            count = data.count[level];
            speedMove = data.speedMove[level];
            isQueue = data.isQueue[level];
            UIManager.Instance.OnCompleteLevel();
        }

        yield return new WaitForSeconds(0.5f);

        if (Manager.Instance.isEndGame) yield break;

		// Loops while any spawner has enemies left, so a finished spawner keeps ticking meanwhile.
		int sumEnemy = 0;
        foreach (var item in genEnemys)
            sumEnemy += item.count;

        while (sumEnemy > 0)
        {
            if (count > 0)
            {
                GameObject enemyObj;

                if (data.idEnemy[level] == 0)
                {
                    int index = Random.Range(0, 2);
                    enemyObj = enemy[index];
                }
                else
                {
                    enemyObj = enemy[data.idEnemy[level]];
                }

                // Example: with data.count 5 and count 3, two enemies are out, giving index 4 on
                // the left and 5 on the right.
                if (transform.position.x < 0)
                {
                    index = (-count + data.count[level]) * 2;
                }
                else
                {
                    index = (-count + data.count[level]) * 2 + 1;
                }
               
                // Any typePath outside 0 to 5 spawns nothing and leaves count as it is.
                switch (data.typePath[level])
                {
                    case 0:
                        // Case 0: a negative path spawns at a random x, 0.5 inside each edge, just
                        // above the top; otherwise the unchanged route is copied.
                        float p = Random.Range(-width / 2 + 0.5f, width / 2 - 0.5f);

						if (data.path[level] < 0)
						{
							enemyObj.Spawn(transform, new Vector3(p, height / 2 +0.5f, 0));
						}
						else
						{
							for (int i = 0; i< path.listPath[data.path[level]].Length; i++)
							{	
								listPath.Add(new Vector3(path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y, 0));
							}

							enemyObj.Spawn(transform, transform.position);
						}

                        count--;
                        break;

                    case 1:
                        // Case 1: spawners at positive x keep the route, others mirror x; each
                        // copy sits 0.2 lower per enemy already spawned (third of five: 0.4).
                        if (transform.position.x > 0)
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y - (0.2f * (data.count[level] - count)), 0));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(-path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y - (0.2f * (data.count[level] - count)), 0));
                            }
                        }

                        enemyObj.Spawn(transform, transform.position);
                        count--;
                        break;

                    case 2:
                        if (transform.position.x > 0)
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y, 0));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(-path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y, 0));
                            }
                        }

                        enemyObj.Spawn(transform, transform.position);
                        count--;
                        break;
                    
                    case 3:
                        // Case 3: spawners at x 0 or less flip y, not x.
                        if (transform.position.x > 0)
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y, 0));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(path.listPath[data.path[level]][i].x, -path.listPath[data.path[level]][i].y, 0));
                            }
                        }

                        enemyObj.Spawn(transform, transform.position);
                        count--;
                        break;

                    case 4:
                        // Case 4: spawners at x 0 or less negate both coordinates, a half-turn
                        // about the origin.
                        if (transform.position.x > 0)
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(path.listPath[data.path[level]][i].x, path.listPath[data.path[level]][i].y, 0));
                            }
                        }
                        else
                        {
                            for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                            {	
                                listPath.Add(new Vector3(-path.listPath[data.path[level]][i].x, -path.listPath[data.path[level]][i].y, 0));
                            }
                        }

                        enemyObj.Spawn(transform, transform.position);
                        count--;
                        break;
                    
                    case 5:
                        // Case 5: starts spread evenly from the route's first x to the right edge;
                        // width 6, first x -1 and 4 enemies give a = 1, shifts 0 to 3.
                        float a = (width / 2 - path.listPath[data.path[level]][0].x) / data.count[level];

                        for (int i = 0; i < path.listPath[data.path[level]].Length; i++)
                        {	
                            listPath.Add(new Vector3(path.listPath[data.path[level]][i].x + (a * (data.count[level] - count)), path.listPath[data.path[level]][i].y, 0));
                            
                        }

                        enemyObj.Spawn(transform, transform.position);
                        count--;
						break;
                }
            }
            yield return new WaitForSeconds(data.timeDelay[level]);
                    
            sumEnemy = 0;
            foreach (var item in genEnemys)
                sumEnemy += item.count;

            // Cleared after the delay, so the route stays in listPath for one full tick after
            // Spawn.
            ClearListPath();
        }
        
        // GetComponentInChildren without includeInactive sees only active enemies, so the wave
        // ends once none is active under the parent.
        yield return new WaitUntil(() => transform.parent.GetComponentInChildren<EnemyController>() == null);

        level++;
		
        StartCoroutine(SetupEnemy());

        ClearListPath();
    }

    IEnumerator SetupEnemyFreestyle()
    {
        // Start delays add up: Id 0 waits 2 seconds, others 4, and spawners at positive x wait 2
        // more.
        if (Id == 0)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(4);
        }

        if (transform.position.x > 0)
        {
            yield return new WaitForSeconds(2);
        }

        float startTime = Time.time;

        while (true)
        {
            int random = Random.Range(0, 4);
            GameObject enemyObj = enemyFreestyle[random];

			float randomX;

            // Each side spawns above the top over the opposite half, 0.5 in from the far edge.
            if (transform.position.x > 0)
            {
                randomX = Random.Range(-width / 2 + 0.5f, 0f);
            }
			else
			{
                randomX = Random.Range(0f, width / 2 - 0.5f);
			}
            
            // Elapsed time over 200: 100 seconds gives 0.5, 300 seconds gives 1.5.
            float deltaTime = (Time.time - startTime) / 200;

            // Past 300 seconds speeds are 5 for entry 3 and 3 otherwise; before that, 7 and a
            // random 3 to 5.
            if (deltaTime > 1.5f)
            {
                if (random == 3)
                {
                    speedMove = 5;
			    }
                else
                {
                    speedMove = 3;
                }
            }
            else
            {
                if (random == 3)
                {
                    speedMove = 7;
			    }
                else
                {
                    speedMove = Random.Range(3f, 5f);
                }
            }
            
            enemyObj.Spawn(transform, new Vector3(randomX, height / 2 + 0.5f, 0));

            // The gap between spawns is 4 seconds for the first 100 seconds, then 3.
            if (deltaTime > 0.5f)
            {
                yield return new WaitForSeconds(3);
            }
            else
            {
                yield return new WaitForSeconds(4);
            }
            
            
        }
    }

    public void ClearListPath()
    {
        listPath.Clear();
    }

	public void DestroyAllChildren()
	{
        // Stops both wave coroutines but not a pending Invoke of CallSetupEnemy; Destroy takes
        // effect at frame end, after the loop.
        StopAllCoroutines();
        foreach (Transform i in transform)
        {
            Destroy(i.gameObject);
        }
        ClearListPath();
	}
}
