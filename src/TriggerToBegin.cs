using UnityEngine;

public class TriggerToBegin : MonoBehaviour {

    public GameObject blackCamera;

    public GameObject cardboard;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Cardboard.SDK.Triggered is true for the frame of a trigger press, so this runs once per
        // press.
        if (Cardboard.SDK.Triggered)
        {
            // The Cardboard rig is swapped for the black camera so the view is black while scene 1
            // loads.
            cardboard.SetActive(false);
            blackCamera.SetActive(true);
            Application.LoadLevel(1);
        }
	}
}
