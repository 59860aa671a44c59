using UnityEngine;
using UnityEngine.UI;

public class WeaponAmmoText : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Shows bulletsLeft/ammo, e.g. "12/30". With no player or muzzle_light, the last text
		// stays.
		if(GameObject.FindWithTag("Player") != null){
			if(GameObject.Find("muzzle_light") != null)
			{
				GetComponent<Text>().text =GameObject.Find("muzzle_light").GetComponentInParent<WeaponBehavior>().bulletsLeft+"/"+GameObject.Find("muzzle_light").GetComponentInParent<WeaponBehavior>().ammo;
			}
		}
	}
}
