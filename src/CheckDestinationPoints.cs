using UnityEngine;

// The player's health boxes and whether the level is cleared, read by the HUD and the result screen.
public class CheckDestinationPoints : MonoBehaviour {

	public Texture healthbox;
	public int healthCounter;
	public bool gameEnd;
}
