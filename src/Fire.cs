/*
 * Spawns a fresh bullet at this object's position and rotation every frame, unparented, and
 * destroys each clone 5 seconds later.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	public GameObject bullet;
	GameObject clon;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		MyInstantiate(bullet,transform.position,transform.rotation,transform);
		
	}
	GameObject MyInstantiate(Object _bullet,Vector3 position, Quaternion rotation, Transform parent)
	{
		clon=Instantiate(_bullet,position,rotation) as GameObject;	
		Destroy(clon,5f);
		return clon;
	}
}
