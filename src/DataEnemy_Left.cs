/*
 * In mode 0, appends entries 50 to 99 of the "data" resource to the inherited parallel lists,
 * after any entries set in the inspector. Other modes leave the lists untouched.
 */
using UnityEngine;

public class DataEnemy_Left : DataEnemy
{
    void Awake()
    {
        // A missing "mode" key reads as 0.
        if (PlayerPrefs.GetInt("mode") == 0)
        {
            Data data = Resources.Load<Data>("data");
            for (int i = 50; i < 100; i++)
            {
                idEnemy.Add(data.list[i].idEnemy);
                count.Add(data.list[i].count);
                isQueue.Add(data.list[i].isQueue);
                timeDelay.Add(data.list[i].timeDelay);
                speedMove.Add(data.list[i].speedMove);
                typePath.Add(data.list[i].typePath);
                path.Add(data.list[i].path);
            }
        }
    }
}
