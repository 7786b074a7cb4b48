/*
 * Defines one serializable wave entry and a ScriptableObject asset holding a list of them, so wave
 * settings can be edited as a Unity asset.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct EnemyInfo
{
    public int idEnemy;
    public int count;
    public bool isQueue;
    public float timeDelay;
    public float speedMove;
    
    public int typePath;
    public int path;

    /// <summary>
    /// Arguments map in order onto the seven fields.
    /// </summary>
    public EnemyInfo(int id, int c, bool isQ, float time, float speed, int type, int p) {
        this.idEnemy = id;
        this.count = c;
        this.isQueue = isQ;
        this.timeDelay = time;
        this.speedMove = speed;
        this.typePath = type;
        this.path = p;
    }
}

[System.Serializable]
public class Data : ScriptableObject
{
    public List<EnemyInfo> list;
}
