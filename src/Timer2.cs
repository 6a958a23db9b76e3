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
		// Resetting to 0 instead of subtracting 1 loses the overflow past each second, so this
		// count runs slightly slow.
		curTime += Time.deltaTime;
		
		if(curTime>=1){
			curTime = 0f;
			seconds++;
		}
		
		if(seconds>=60)
		{
			minutes++;
			seconds=0;
		}
		
		// Minutes always get a leading 0, so 10 minutes or more show three digits.
		if (seconds < 10)
			counterText.text = ("0" + minutes + ":" + "0" + seconds);
		
		
		if (seconds >= 10)
			counterText.text = ("0" + minutes + ":" + "" + seconds);


		print (Level + "level no");
	}
}
