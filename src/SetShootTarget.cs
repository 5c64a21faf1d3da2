/*
 * Aims a shooter at enemies that enter this trigger. When an object tagged enemy or enemy1 enters,
 * child 1 of Shooter replaces child 0 and the IK hand and RayCastEffect target the enemy's sixth
 * child; on exit these steps are reversed.
 */
using UnityEngine;

public class SetShootTarget : MonoBehaviour {

    public IKControl Ik;
    public RayCastEffect RCE;
   private Transform target;

    public GameObject Shooter;
	// Use this for initialization
	void Start () {
        // Saves the default hand target so OnTriggerExit can restore it.
        target = Ik.rightHandObj;
	}

    public void OnTriggerEnter(Collider obj)
    {
		if (obj.transform.tag == "enemy"||obj.transform.tag=="enemy1") {
			print ("<.........>");
            Shooter.transform.GetChild(0).gameObject.SetActive(false);
            Shooter.transform.GetChild(1).gameObject.SetActive(true);
            // The entering enemy needs at least six children, since GetChild(5) reads the sixth.
            Ik.rightHandObj = obj.transform.GetChild(5).transform;
            RCE.setTarget(obj.transform.GetChild(5).transform);
        }
    }

    public void OnTriggerExit(Collider obj)
    {
		if (obj.transform.tag == "enemy" || obj.transform.tag == "enemy1")
        {
            Ik.rightHandObj = target;
            RCE.flag = true;
            Shooter.transform.GetChild(1).gameObject.SetActive(false);
            Shooter.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
