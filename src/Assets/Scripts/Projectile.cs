/*
 * Destroys a 2D trigger projectile when it touches a wall or another projectile, removing that one
 * too; on destruction it plays damageSound and invokes onDestroy.
 */
using UnityEngine;
using System;

public class Projectile : MonoBehaviour
{
    public GameObject parent;
    public string damageSound;
    public Action onDestroy;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.name == "Projectile" || other.name == "BigProjectile") {
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
        // Names are lowercased first, so "Wall" and "WALL 1" both match.
        if (other.name.ToLower() == "wall 1" || other.name.ToLower() == "wall")
        {
            Destroy(gameObject);
        }
    }
    void OnDestroy()
    {
        PersistentAudioController.Play(damageSound, null);
        
        if(onDestroy != null)
        {
            onDestroy();
        }
    }
}
