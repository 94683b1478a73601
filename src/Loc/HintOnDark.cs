/*
 * Each enable clears hintText and, if a hint object is returned, shows its text and swaps the
 * previous owner image for a new instance of a randomly chosen prefab, parented at
 * localPositionOfImage and given SlightlyMove.
 */
using UnityEngine;

public class HintOnDark : MonoBehaviour {

	public SpriteText hintText;
	public Vector3 localPositionOfImage = new Vector3(0,0,-0.2f);
	GameObject ownerImage;

	void init () {
		HintObject hint = GS.resourceParser.getRandomHintObject();
		hintText.Text = string.Empty;
		if(hint != null) {
			hintText.Text = hint.getText();
			GameObject imagePrefab = getRandomOwnerPrefab();
			if(imagePrefab) {
				if(ownerImage) Destroy(ownerImage);
				GameObject go = (GameObject)Instantiate(imagePrefab);
				ownerImage = go;
				go.transform.parent = transform;
				go.transform.localPosition = localPositionOfImage;
				go.transform.localScale *= 1f;
				go.AddComponent<SlightlyMove>().move();
			}
		} 
	}

	void OnEnable() {
		init();
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(localPositionOfImage),3);
	}

	GameObject getRandomOwnerPrefab() {
		// For a non-negative Next() value this yields 1 to 7; for example 23 % 7 = 2, plus 1,
		// loads "owners/3".
		int randomOwnerId = ((GS.rndGen.Next() % 7) + 1);
		string path = "owners/" + randomOwnerId;
		return (GameObject)Resources.Load(path, typeof(GameObject));
	}
}
