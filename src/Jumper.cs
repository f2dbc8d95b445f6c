/*
 * Jump raises the object by Height over about 1/Speed seconds, then brings it back down over the
 * same time, setting the Jump animator flag for the whole arc. Presses made during a jump are
 * ignored.
 */
using UnityEngine;

public class Jumper : MonoBehaviour {
	public Animator Anim;
	public float Height;
	public float Speed;

	bool jump;
	bool up;
	float t;
	float old_y, new_y;

	void Start () {		
	}

	void Update () {
		if (jump) {
			// Only y changes here; x and z stay with the other movers.
			transform.position += new Vector3 (transform.position.x, Mathf.Lerp (old_y, new_y, t), transform.position.z) - transform.position;
			t += Time.deltaTime * Speed;
			if(up) {
				if(t > 1f) {
					t = 0;
					up = false;
					// Swapping the endpoints lets the same lerp run the descent, from the peak
					// back to the take-off height.
					float bufer = old_y;
					old_y = new_y;
					new_y = bufer;
				}
			} else {
				if(t > 1f) {
					// t passes 1 between frames, so the landing is set at the take-off height.
					transform.position += new Vector3 (transform.position.x, new_y, transform.position.z) - transform.position;
					Anim.SetBool("Jump", false);
					jump = false;
				}
			}
		}
	}

	bool CanJump () {
		return !jump;
	}

	public void Jump () {
		if (CanJump()) {
			Anim.SetBool("Jump", true);
			jump = true;
			up = true;
			t = 0f;
			old_y = transform.position.y;
			new_y = old_y + Height;
		}
	}
}
