/*
 * Drains a UISlider by speed units per second while run is set. At zero it sends "passlevel_eva"
 * with 0 if the starting value was 0.9 or more, then removes itself.
 */
using UnityEngine;


public class PassLevelCtrl : MonoBehaviour
{
    public bool run;
    public float speed = 5;
	public UISlider _slider;
	public float initValue;

	void Start(){
		// Start runs after the caller has set _slider in the same frame, so this captures the
		// level before draining.
		initValue = _slider.value;
	}
	
	void Update()
	{
		if(run)
		{
			float dis = speed * Time.deltaTime;
			
			_slider.value -= dis;
			
			if(_slider.value<=0){
				//执行三星奖励
				if(initValue>=0.9f)
				{
					MainFacade.instance.SendNotification("passlevel_eva",0);
				}
				Destroy(this);
			}
		}
	}
}
