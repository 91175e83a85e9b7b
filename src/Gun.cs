using UnityEngine;

// A weapon's ammunition, shown by the HUD and read by the weapon swap rule.
public class Gun : MonoBehaviour {

	public int Clip;
	public int AmmoPack;
	public int Rounds;
}
