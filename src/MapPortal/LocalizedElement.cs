using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/Localized Element")]
public class LocalizedElement : MonoBehaviour {

	//public
	public	string	localizationId;
	/// <summary>
	/// Each flag runs localize at its own lifecycle point. Setting several localizes more than
	/// once, in the order Awake, OnEnable, Start.
	/// </summary>
	public	bool	localizeOnAwake;
	public	bool	localizeOnEnable;
	public	bool	localizeOnStart;
	
	//private raw methods


	private void Awake () {
		if (localizeOnAwake) {
			localize();
		}
	}

	// Use this for initialization
	private void Start () {
		if (localizeOnStart) {
			localize();
		}
	}

	private void OnEnable () {
		if (localizeOnEnable) {
			localize();
		}
	}

	// Update is called once per frame
	private void Update () {
	}

	//parental methods
	public virtual void localize () {
	}

}
