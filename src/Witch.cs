/*
 * Plays a crying sound that fades in, turns the object to face the player on the horizontal plane,
 * and fades out then destroys itself once another script sets fadingOut.
 */
using UnityEngine;

public class Witch : MonoBehaviour {

    bool fadingIn = true;

    public bool fadingOut;

    private AudioSource crying;

	// Use this for initialization
	void Start () {
        crying = GetComponent<AudioSource>();
        crying.volume = 0;

        //start crying at a random time
        crying.time = Random.Range(15, 20);
        crying.Play();

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Keeping its own y turns the witch only around the vertical axis.
        Vector3 tempLook = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
        transform.LookAt(tempLook);
        Debug.Log("DIstance to player: " + Vector3.Distance(player.transform.position, transform.position));
    }
	
	// Update is called once per frame
	void Update () {
        if (fadingIn)
        {
            if(crying.volume < 0.9f)
            {
                // Lerp closes a deltaTime share of the gap to 1 each frame, slowing near 1, so
                // fading stops at 0.9.
                crying.volume = Mathf.Lerp(crying.volume, 1, Time.deltaTime);
            }
            else
            {
                fadingIn = false;
            }
        }
        if(fadingOut)
        {
            if(crying.volume > 0.1f)
            {
                // Linear fade: from 1 this drops below 0.1 in about 0.45 seconds.
                crying.volume -= Time.deltaTime * 2;
            }
            else
            {
                Destroy(gameObject);
            }
        }
	}

}
