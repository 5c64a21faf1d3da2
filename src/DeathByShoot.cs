/*
 * Takes one hit per _Death call, flashing blood for a second and updating a fill bar; on death it
 * disables its collider, plays the die animation, destroys itself after 5 seconds and ends the
 * level a second later. On level 4 the static is_both counter, shared by every instance, holds the
 * camera switch and level end until two targets have died.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using UnityEngine.UI;

public class DeathByShoot : MonoBehaviour {

	public int _health ;
	Animator anim;
	public GameController gamecontroller;
	public GameObject bar;
	public GameObject blood;
	public GameObject camera;
	float maxhealth;
	private Image img;
	public static int is_both=0;
    
	void Start () 
	{
		
		_health = 2;
		maxhealth = _health;
		is_both=0;
		img = bar.transform.GetComponent<Image>();
		anim = GetComponent<Animator>();

	}
	public void _Death()
	{
		_health--;

		// maxhealth is a float, so 1/2 gives 0.5 rather than integer zero.
		img.fillAmount = Mathf.Clamp01(_health / maxhealth);
		blood.SetActive(true);
		print("death"+_health);
		StartCoroutine("_ForBleeding");			
		if(_health<1)
		{
			gameObject.GetComponent<BoxCollider>().enabled=false;
			
			anim.SetBool("is_die",true);
			gameObject.GetComponent<splineMove>().Pause(5f);
			Destroy(gameObject,5f);
			if(gamecontroller.LevelNo==4)
			{
				is_both++;
				if(is_both==2)
				{
					camera.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = bar.transform.parent.transform.parent.transform;
					camera.SetActive(true);
				}
			}
			
			StartCoroutine("WaitForPrisonerDie");		
		}
		
	}
	IEnumerator WaitForPrisonerDie()
	{
		print(">?DDFDFDFDFDF");
		yield return new WaitForSeconds(1f);
		if(gamecontroller.LevelNo==4)
		{
			if(is_both==2)
			{
				gamecontroller._LevelEnd();		
			}
		}
		else
		{
			gamecontroller._LevelEnd();		
		}		
	}
	IEnumerator _ForBleeding()
	{
		yield return new WaitForSeconds(1f);
		blood.SetActive(false);
	}
}
