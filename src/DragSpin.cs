/*
 * Lets vertical drags turn the parent RootSpinObject about z, turning off the parent's own motion
 * while the drag lasts. On release, an angle outside minAngle..maxAngle is handed back to the
 * parent to ease in, and otherwise an InertiaSpin is added in the last drag direction. Update
 * keeps this object's rotation aimed at the parent, z only.
 */
using UnityEngine;

public class DragSpin : MonoBehaviour
{
	public RootSpinObject _parent;

	private float degrees = 0.08f;

	private float stength = 5f;

	private bool isReverse;

	private void Start()
	{
		if (this._parent == null)
		{
			this._parent = base.transform.parent.GetComponent<RootSpinObject>();
		}
	}

	private void OnDrag(Vector2 delta)
	{
		// Vertical deltas of 5 or less are ignored, and they do not change isReverse.
		if (delta.y > this.stength || delta.y < -this.stength)
		{
			this._parent.enabled = false;
			this._parent.isMoveAngle = true;
			if (delta.y > 0f)
			{
				this.isReverse = false;
			}
			else if (delta.y < 0f)
			{
				this.isReverse = true;
			}
			Vector3 euler = this._parent.transform.localRotation.eulerAngles;
			// Each unit of upward drag turns the parent by -0.08°, so a 50 unit drag turns it by
			// -4°.
			euler -= new Vector3(0f, 0f, delta.y * this.degrees);
			this._parent.transform.localRotation = Quaternion.Euler(euler);
		}
	}

	private void OnPress(bool isPress)
	{
		if (!isPress && this._parent.isMoveAngle)
		{
			// WrapAngle maps the 0..360 euler value to -180..180 so it can be checked against
			// signed limits; for example, 350 becomes -10.
			float angle = NGUIMath.WrapAngle(this._parent.transform.localRotation.eulerAngles.z);
			this._parent.isMoveAngle = false;
			if (angle > this._parent.maxAngle)
			{
				this._parent.reverse = true;
				this._parent.toAngle = this._parent.maxAngle;
				this._parent.deltaAngle = angle;
				this._parent.enabled = true;
			}
			else if (angle < this._parent.minAngle)
			{
				this._parent.reverse = false;
				this._parent.toAngle = -this._parent.minAngle;
				this._parent.deltaAngle = -angle;
				this._parent.enabled = true;
			}
			else
			{
				// The spin direction comes from the last drag that passed the threshold.
				InertiaSpin inertiaSpin = this._parent.gameObject.AddComponent<InertiaSpin>();
				inertiaSpin.reverse = this.isReverse;
			}
		}
	}

	private void Update()
	{
		// World rotation is cleared before LookAt so the result does not depend on last frame's
		// turn; only the z part is kept afterwards.
		if (base.transform.rotation != Quaternion.Euler(Vector3.zero))
		{
			base.transform.rotation = Quaternion.Euler(Vector3.zero);
		}
		base.transform.LookAt(this._parent.transform);
		base.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, base.transform.localRotation.eulerAngles.z));
	}
}
