/*
 * Shows globals.sMessageBoxMessage whenever its value changes and hides it two seconds after the
 * latest change. Hiding clears both copies of the message, so repeating the same text shows the
 * box again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class msgBox : MonoBehaviour
{
	public GameObject goMsgBox;
	public TextMeshProUGUI txtMessage;

	string sMessageBoxMessagePrev = "";

	public void msgBoxHide()
	{
		globals.sMessageBoxMessage = "";
		sMessageBoxMessagePrev = "";
		goMsgBox.SetActive (false);
	}

	private IEnumerator MsgBoxHide(float time)
	{
		yield return new WaitForSeconds(time);
		msgBoxHide();
	}


	void Start()
	{
		goMsgBox.SetActive (false);
	}


	void Update()
	{
		if (globals.sMessageBoxMessage != sMessageBoxMessagePrev)
		{
			txtMessage.text = globals.sMessageBoxMessage;
			sMessageBoxMessagePrev = globals.sMessageBoxMessage;
			goMsgBox.SetActive(true);
			// Restarting the timer gives each new message the full two seconds.
			StopAllCoroutines();
			StartCoroutine(MsgBoxHide(2f));
		}
	}
}
