/*
 * Moves the object sideways between Lines lanes, one lane per call, lerping x over about 1/Speed
 * seconds. Calls made during a move are ignored.
 */
using UnityEngine;

public class HorizontalMover : MonoBehaviour {
	public float Lines;
	public float CurrentLine;
	public float AlignDistance;
	public float Speed;


	float t;
	bool move;
	float old_x, new_x;

	// Use this for initialization
	void Start () {

	}

	void FixedUpdate () {
		if (move) {
			// Adding the difference changes only x, leaving y and z to the jumper and pusher.
			transform.position += new Vector3 (Mathf.Lerp (old_x, new_x, t), transform.position.y, transform.position.z) - transform.position;
			t += Time.deltaTime * Speed;
			if (t > 1f) {
				// t passes 1 between frames, so the move ends on the lane itself.
				transform.position += new Vector3 (new_x, transform.position.y, transform.position.z) - transform.position;
				move = false;
			}
		}
	}

	bool CanLeft () {
		return !move && CurrentLine > 0;
	}

	bool CanRight () {
		return !move && CurrentLine < (Lines - 1);
	}

	public void Left () {
		if (CanLeft()) {
			t = 0;
			move =  true;
			old_x = transform.position.x;
			CurrentLine --;
			// Lane x is AlignDistance times (CurrentLine - 1). With 3 lanes and AlignDistance 2,
			// lanes 0, 1 and 2 sit at x -2, 0 and 2.
			new_x = AlignDistance * (CurrentLine - 1);
		}
	}

	public void Right () {
		if (CanRight()) {
			t = 0;
			move =  true;
			old_x = transform.position.x;
			new_x = old_x + AlignDistance;
			CurrentLine ++;
			new_x = AlignDistance * (CurrentLine - 1);
		}
	}

}
