/*
 * Counts down a prisoner's health on each collision with a Player-tagged object, shows it on a
 * fill bar, and on the fatal hit plays a death sequence that ends the level. Start caches the bar
 * image and the full health before any hit is counted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SWS;

public class DeathByChaise : MonoBehaviour {

	public GameObject prisoner;
	private float health=4;
	public GameController gamecontroller;
	public GameObject bar;
	public GameObject blood;
	public GameObject camera;
	float maxhealth;
	private Image img;

    private void Start()
	{
		img = bar.transform.GetComponent<Image>();
		maxhealth = health;
    }
    void Update () 
	{		
	}
    public void OnCollisionEnter(Collision obj)
	{
		if(obj.transform.tag=="Player")
		{
			health--;
			// Float division keeps partial fills: from 4, one hit leaves 3/4 = 0.75.
			img.fillAmount = Mathf.Clamp01(health / maxhealth);
			print(health);
			// Equality means the sequence starts once; later hits push health below zero without
			// restarting it.
			if(health==0)
			{
				print("in colission health");
				StartCoroutine("WaitForPrisonerDie");
			}
		}

	}
	IEnumerator WaitForPrisonerDie()
	{	
		camera.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = bar.transform.parent.transform.parent.transform;
		camera.SetActive(true);
		blood.SetActive(true);
		prisoner.GetComponent<splineMove>().enabled = false;
		Destroy(prisoner,5f);
		prisoner.transform.GetComponent<splineMove>().Pause(5f);
		prisoner.GetComponent<Animator>().SetBool("is_die",true);
		yield return new WaitForSeconds(3f);
		gamecontroller._LevelEnd();
	}
	void _die()
	{
		camera.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = bar.transform.parent.transform.parent.transform;
		camera.SetActive(true);
		blood.SetActive(true);
		prisoner.GetComponent<splineMove>().enabled = false;
		Destroy(prisoner,5f);
		prisoner.transform.GetComponent<splineMove>().Pause(5f);
		prisoner.GetComponent<Animator>().SetBool("is_die",true);
		StartCoroutine("WaitForPrisonerDie");
	}
}
