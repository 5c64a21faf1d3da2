using UnityEngine;

/// <summary>
/// Shoots the aim point that SetShootTarget hands it, at a steady rate. A shot reaches the enemy the aim
/// point belongs to and hits its DeathByShoot while its BoxCollider is on; a dead enemy's is off.
/// </summary>
public class RayCastEffect : MonoBehaviour {

	// True while there is nothing to shoot.
	public bool flag = true;
	public float shotsPerSecond = 1;
	private Transform target;
	private float sinceShot;

	public void setTarget(Transform aim)
	{
		target = aim;
		sinceShot = 0;
		flag = false;
	}

	void Update () {
		if (flag || target == null)
			return;
		sinceShot += Time.deltaTime;
		if (sinceShot < 1 / shotsPerSecond)
			return;
		sinceShot = 0;
		Transform enemy = target.parent;
		if (enemy.GetComponent<BoxCollider>().enabled)
			enemy.GetComponent<DeathByShoot>()._Death();
	}
}
