/*
 * Turns arrow keys, space and mouse swipes into lane changes and jumps.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	public Jumper jumper;
	public HorizontalMover mover;
	Vector2 prevPos;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			mover.Left ();
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			mover.Right ();
		}
		if (Input.GetKeyDown(KeyCode.Space)) {
			jumper.Jump ();
		}

		if (Input.GetMouseButtonDown (0)) {
			// The press position is kept so the release can measure the swipe.
			prevPos = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp (0)) {
			Vector2 direction = (Vector2)Input.mousePosition - prevPos;
			// A release counts as a jump when the drag went mostly upward. Otherwise a leftward
			// drag goes left, and everything else, including a plain click, goes right.
			if (direction.y > 0 && direction.y > Mathf.Abs(direction.x)) {
				jumper.Jump();
			} else if (direction.x < 0) {
				mover.Left();
			} else {
				mover.Right();
			}
		}
	}
}
