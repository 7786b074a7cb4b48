/*
 * Once enabled, polls every 0.1 seconds whether this object's particle system, children included,
 * still has live particles, and recycles the object when none remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionBullet : MonoBehaviour
{
    private float startTime;
    private bool isCountDown;

    private void OnEnable() {
        StartCoroutine(CheckIfAliveCoroutine());
    }
	IEnumerator CheckIfAliveCoroutine()
    {
        var pSystem = GetComponent<ParticleSystem>();
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (!pSystem.IsAlive(true))
            {
                gameObject.Recycle();
            }
        }
    }
}
