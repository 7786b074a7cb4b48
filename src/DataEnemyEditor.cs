/*
 * Declares an empty MonoBehaviour; attaching it adds no behaviour at all.
 */
using UnityEngine;

public class DataEnemyEditor : MonoBehaviour
{
}
