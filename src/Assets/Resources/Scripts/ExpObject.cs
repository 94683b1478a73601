using UnityEngine;


public class ExpObject : MonoBehaviour {
}
