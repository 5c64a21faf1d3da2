/*
 * Any trigger entry turns the text object off then on, re-running its enable callbacks.
 */
using UnityEngine;

public class ForHint : MonoBehaviour 
{
	public GameObject text;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	public void OnTriggerEnter(Collider obj)
	{
		text.SetActive(false);
		text.SetActive(true);
	}
}
