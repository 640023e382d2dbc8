/*
 * A one-time pickup: when the player touches it, it points the shared LightBullet.monster at this
 * monster, removes itself and spawns a light bullet where it stood.
 */
using UnityEngine;

public class PeacePower : MonoBehaviour {
    public Object LightBulletObject;
    public Transform monster;

    void Start () {
        LightBullet.monster = monster;
    }



    void OnTriggerEnter(Collider col) {
        if (this.enabled) {
            if (col.gameObject.tag.Equals("Player")) {
                LightBullet.monster = monster;
                this.enabled = false;
                Destroy(gameObject);
                Instantiate(LightBulletObject, transform.position, transform.rotation);
            }
        }
    }
}
