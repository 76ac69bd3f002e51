using UnityEngine;

/// <summary>
/// A block of the block breaker: the first ball to hit it breaks it, for its points and coins.
/// </summary>
public class Block : MonoBehaviour {
    public bool BlockIsDestroyed = false;

    public int points = 10;
    public int coins = 1;

    void OnCollisionEnter (Collision collision) {
        if (BlockIsDestroyed || collision.gameObject.GetComponent<Ball> () == null) {
            return;
        }

        BlockIsDestroyed = true;
        GameBreakManager.instance.SetScore (points);
        GameBreakManager.instance.SetCoin (coins);
        gameObject.SetActive (false);
    }
}
