/*
 * Component that only stores a groupId string; Start and Update are empty.
 */
using UnityEngine;

public class SearchGroupObject : MonoBehaviour 
{
	public string groupId;
	
	void Start () 
	{

	}

	void Update () 
	{
	
	}
}
