/*
 * Goblin health: Hit lowers HP. Every 0.2 s Update either regenerates HP in tiers and rescales the
 * bar, or, at zero, runs the death sequence once.
 */
using UnityEngine;
using DG.Tweening;

public class Door039HP : MonoBehaviour {

	public GameObject HPscale;
	public float HP = 100;
	private float time = 0.1f;
	public Door039Goblin goblin;
	public bool isDeath = false;

	public void Hit(float damage){
		HP -= damage;
	}

	void Update(){
		if (time <= 0 && !isDeath) {
			time = 0.2f;
			// Lower HP regenerates faster: at HP 10 the +3 step gives 15 per second, at 80 only
			// +0.5, and at 100 nothing is added.
			if (HP > 0) {
				if (HP < 15f) {
					HP += 3f;
				} else if (HP < 25f) {
					HP += 2f;
				} else if (HP < 50f) {
					HP += 1.5f;
				} else if (HP < 75f) {
					HP += 1f;
				} else if (HP < 100f) {
					HP += 0.5f;
				}
				LeanTween.scaleX(HPscale,HP/100,0.1f);
			} else {
				// isDeath is set before goblin.OnRelease so that call skips the Default trigger.
				isDeath = true;
				HP = 0f;
				HPscale.SetActive (false);
				goblin.GetComponent<Collider> ().enabled = false;
				goblin.OnRelease ();
				goblin.Death ();
			}
		}
		time -= Time.deltaTime;
	}
}
