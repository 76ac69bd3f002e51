/*
 * Moves a tile between recorded positions with a short iTween tween and tracks when the move ends.
 * Callers record positions with setPosition, then call animatePositionChange; the tween's
 * completion callback sets the flag that isFinished reports.
 */
using UnityEngine;

public class TileAnimator : MonoBehaviour {

	private Transform _transform;
	private Vector3 growTile;
	private float scaleSpeed;
	
	private Vector3 oldPosition;
	private Vector3 newPosition;

	private bool isAnimationFinished;


	// Use this for initialization
	void Awake () {
		// Equal positions mean a change animation called before setPosition starts no tween.
		oldPosition = transform.position;
		newPosition = transform.position;
		isAnimationFinished = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setPosition(Vector3 sourcePosition, Vector3 targetPosition) {
		oldPosition = sourcePosition;
		newPosition = targetPosition;
	}

	public void animatePositionChange() {

		if (oldPosition != newPosition) {
			isAnimationFinished = false;
			
			// animationFinished is found by name, so renaming it leaves the flag false.
			iTween.MoveTo(gameObject, iTween.Hash(
				"position", newPosition,
				"time", 0.05f,
				"easeType", iTween.EaseType.easeOutSine,
				"onComplete","animationFinished",
				"onCompleteTarget", gameObject
			));
		}

		// Repeat calls without new positions start no second tween.
		oldPosition = newPosition;
	}

	void animationFinished() {
		isAnimationFinished = true;
	}

	public bool isFinished() {
		return isAnimationFinished;
	}


	public void entryAnimation() {
		iTween.ScaleTo(gameObject, iTween.Hash(
				"scale", new Vector3(1,1,0.01f),
				"time", 0.4f,
				"easeType", iTween.EaseType.easeOutBack
			));
	}
}
