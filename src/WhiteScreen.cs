using UnityEngine;

public class WhiteScreen : MonoBehaviour {
}
