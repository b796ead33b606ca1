using UnityEngine;

/// <summary>
/// Both Unity callbacks here are empty, so this component adds no behaviour.
/// </summary>
public class WitchSpawn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
