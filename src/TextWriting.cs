/*
 * Types out a Text component's starting content one character every tenth of a second. Two control
 * objects stay hidden until one second after the last character.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextWriting : MonoBehaviour {

	Text txt;
	string story;
	int counter = 0;
	public GameObject WrittenText;
	public GameObject Controls;
	public GameObject Controls1;

	void Start()
	{
		Time.timeScale = 1;
		Controls1.SetActive(false);
		Controls.SetActive(false);
		WrittenText.SetActive(true);
		counter = 1;
		txt = GetComponent<Text> ();
		story = txt.text;
		txt.text = "";

		
	}

	void Update()
	{
		// Start sets counter to 1 and this branch bumps it to 2, so the coroutine starts only
		// once.
		if(counter == 1){
		StartCoroutine (PlayText ());
		counter++;
	}

	}

		IEnumerator PlayText()
	{
		foreach(char c in story)
		{
			txt.text += c;
			yield return new WaitForSeconds (.1f);

		}
		yield return new WaitForSeconds (1);
		WrittenText.SetActive(false);
		Controls.SetActive(true);
		Controls1.SetActive(true);
	}
}
