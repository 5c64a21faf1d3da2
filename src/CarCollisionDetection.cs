/*
 * Counts hits from Player-tagged objects, shrinking a bar image each time; at zero it pauses the
 * car's spline movement, destroys it after five seconds and ends the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarCollisionDetection : MonoBehaviour {
    public int CarDamage;
    public GameController gamecontroller;
    public GameObject bar;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void OnCollisionEnter(Collision obj)
    {
        if (obj.transform.tag == "Player")
        {
            bar.transform.GetComponent<Image>().fillAmount -= 0.43333334f;
            CarDamage--;
            // Only an exact match finishes, so a count starting at zero or below never triggers
            // it.
            if(CarDamage == 0)
            {
                print("finish");
                this.GetComponent<SWS.splineMove>().Pause(5);
                Destroy(this.gameObject, 5);
                StartCoroutine("WaitForPrisonerDie");
            }
        }
    }

    IEnumerator WaitForPrisonerDie()
    {
        // Three seconds is shorter than the five-second Destroy delay, so _LevelEnd runs before
        // this coroutine is removed along with the object.
        yield return new WaitForSeconds(3);
        gamecontroller._LevelEnd();
    }

}
