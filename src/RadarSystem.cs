using UnityEngine;

// The radar. GamePlay switches it on when the instructions screen closes and off at game over.
public class RadarSystem : MonoBehaviour {
}
