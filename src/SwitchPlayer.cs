/*
 * Swaps characters on click: player1 goes active at the gun position, player2 takes the tagged
 * Player's spot with Attack disabled, and the gun is shown.
 */
using UnityEngine;
using System.Collections;

public class SwitchPlayer : MonoBehaviour {
    Animator player;
    public GameObject Gun;
    public GameObject player2;
    public GameObject GunPosition;
    public GameObject player1;
    Vector3 playerPosition;
    void Start () {

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();

    }
    void Update() {
        }
    public void OnClick_Switch(){
        player1.SetActive(true);
        // This lookup runs after player1 is activated, so it uses whatever active object carries
        // the Player tag at this moment.
        playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
       
            player1.transform.position = GunPosition.transform.position;
            player2.transform.position = playerPosition;
            player2.SetActive(true);
            player2.GetComponent<Attack>().enabled=false;
            Gun.SetActive(true);

    }

	 IEnumerator wait_for_it(){
        yield return new WaitForSeconds(2);
	}
}
