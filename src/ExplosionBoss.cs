/*
 * Exposes one call that recycles this same GameObject, not a parent.
 */
using UnityEngine;

public class ExplosionBoss : MonoBehaviour
{
	public void DestroyParentObject() {
        this.gameObject.Recycle();
	}
}
