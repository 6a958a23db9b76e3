using UnityEngine;
using UnityEngine.UI;

//This script sits on each level and has the Timer used for that level
public class Timer2 : MonoBehaviour {
	
	private float curTime;
	public Text counterText;	
	public int Level;
	private GameObject Gm;
	private int seconds = 0;
	private int minutes = 0;
	void Start(){
		counterText = GetComponent<Text> ();
		seconds = 0;
		minutes = 0;
	}
	
	// Update is called once per frame
	void Update () {
		curTime += Time.deltaTime;
		
		if(curTime>=1){
			curTime -= 1f;
			seconds++;
		}
		
		if(seconds>=60)
		{
			minutes++;
			seconds=0;
		}
		
		if (seconds < 10)
			counterText.text = (minutes.ToString("00") + ":" + "0" + seconds);
		
		
		if (seconds >= 10)
			counterText.text = (minutes.ToString("00") + ":" + "" + seconds);


		print (Level + "level no");
	}
}
