using UnityEngine;

// The player's movement. GamePlay only switches it off and on around pause and game over.
public class FPSController : MonoBehaviour {
}
