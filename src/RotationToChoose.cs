/*
 * Spins around z at 100 degrees per second until the z angle is within about 5 degrees above a
 * multiple of 45, then snaps to angle and removes itself. The sign of angle minus from picks the
 * direction.
 */
using UnityEngine;

public class RotationToChoose : MonoBehaviour
{
	public Transform parentTran;
	public float from;
	public float angle;
	float currentAngle;
    void Start(){
		// The inspector value is replaced, so only its own transform turns.
		parentTran = transform;
	}
	
	void Update()
	{
		float rotAngle = (angle-from) * Time.deltaTime * 5;		
		currentAngle += rotAngle;
		if(rotAngle<0){
			parentTran.Rotate(Vector3.forward * Time.deltaTime * -100);
		}else{
			parentTran.Rotate(Vector3.forward * Time.deltaTime * 100);
		}
		
		// eulerAngles.z lies in 0 to 360, so the remainder is 0 to 45 and only values rounding to
		// 5 or less stop it; a start already near a multiple stops on the first frame.
		if(Mathf.Round(parentTran.eulerAngles.z %45)<=5 && Mathf.Round(parentTran.eulerAngles.z %45)>=-5){
			parentTran.eulerAngles = new Vector3(0,0,angle);
			Destroy(GetComponent<RotationToChoose>());
		}
	}
}
