using UnityEngine;

// Holds the weapons; the first one is in hand at the start.
public class GunHanddle : MonoBehaviour {

	public GameObject[] guns;
	private int current;

	// Puts the weapon in hand away and takes the next one.
	public void SwitchGun()
	{
		guns[current].SetActive(false);
		current = (current + 1) % guns.Length;
		guns[current].SetActive(true);
	}
}
