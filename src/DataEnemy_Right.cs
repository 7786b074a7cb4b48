/*
 * In mode 0, appends entries 0 to 49 of the "data" resource to the inherited parallel lists, after
 * any entries set in the inspector. Other modes leave the lists untouched.
 */
using UnityEngine;

public class DataEnemy_Right : DataEnemy
{

    void Awake()
    {
        if(PlayerPrefs.GetInt("mode") == 0)
        {
            Data data = Resources.Load<Data>("data");
            // Every field is copied from the same entry, which keeps all seven lists aligned by
            // index.
            for (int i = 0; i < 50; i++)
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
