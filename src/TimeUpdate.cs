/*
 * Each frame writes either the hours left until night or morning, or the current day number, to
 * one text field from SharData's clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeUpdate : MonoBehaviour {

   public Text text;
   public bool isTime; // true = time

	// Update is called once per frame
	void Update () {

      if(isTime) {
         // dayTime 40 gives hour 6 and "06H until NIGHT"; dayTime 100 gives hour 15 and "09H until
         // MORNING".
         int timeNum = (int)(SharData.instance.dayTime*0.15f);
         if(timeNum<12) {
            text.text = (12-timeNum).ToString("00") +"H until NIGHT";
         }
         else {
            text.text = (24-timeNum).ToString("00") +"H until MORNING";
         } 

      }
      else {
         
         text.text = (SharData.instance.day+1).ToString() +" DAY ";
      }
	
	}
}
