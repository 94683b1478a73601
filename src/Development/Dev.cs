/*
 * Hides the add-experience and clear buttons in Start by deactivating each one together with all
 * of its children.
 */
using UnityEngine;

using Framework;

public class Dev : MonoBehaviour {

	[SerializeField]
	private UIButton btn_add_exp;

	[SerializeField]
	private UIButton btn_clear;

	void Start() {
		btn_add_exp.gameObject.SetActiveRecursively(false);
		btn_clear.gameObject.SetActiveRecursively(false);
	}
	
	void Awake() {
	}
}
