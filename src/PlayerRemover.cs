/*
 * On start, destroys the scene object named "Player" if one exists.
 */
using UnityEngine;

public class PlayerRemover : MonoBehaviour {

    void Start() {
        GameObject player = GameObject.Find("Player");
        if (player)
            Destroy(player.gameObject);
    }
}
