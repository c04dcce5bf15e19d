using UnityEngine;

namespace EduUtils.Interface {
    public class MainGameScript : MonoBehaviour {

        // Ends the game: 1 won, 0 lost.
        public void die(int result) {
            Debug.Log("Game over: " + result);
            enabled = false;
        }
    }
}
