using UnityEngine;

/// <summary>
/// Flies to the monster set by PeacePower; on reaching it, takes one of the boss's hearts, makes
/// it blink, and removes itself.
/// </summary>
public class LightBullet : MonoBehaviour {
	public static Transform monster;
	public float speed = 15f;

	void Update() {
		if (monster == null) {
			Destroy(gameObject);
			return;
		}
		Vector3 toMonster = monster.position - transform.position;
		if (toMonster.magnitude <= speed * Time.smoothDeltaTime) {
			DarknessTwo boss = monster.GetComponent<DarknessTwo>();
			DarknessTwo.health--;
			boss.StartCoroutine(boss.Hurt());
			Destroy(gameObject);
			return;
		}
		transform.position += toMonster.normalized * speed * Time.smoothDeltaTime;
	}
}
