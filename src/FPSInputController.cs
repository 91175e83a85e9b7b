using UnityEngine;

// The player's touch input. The pause dialog's sensitivity slider sets TouchSensMult.
public class FPSInputController : MonoBehaviour {

	public float TouchSensMult;
}
