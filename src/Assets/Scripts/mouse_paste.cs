/*
 * Pastes the system clipboard into the text field on a right-click, but only while the pointer is
 * over it, as tracked by OnEnter and OnLeave.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class mouse_paste : MonoBehaviour
{
	bool bIsOver = false; 
	public InputField txtField;

	public void OnEnter()
	{
		bIsOver = true;
	}
	
	
	public void OnLeave()
	{
		bIsOver = false;
	}


	void Start()
	{
	}

	void Update()
	{
		if (!bIsOver)
			return;

		if (Input.GetMouseButtonDown(1))
		{
			txtField.text = GUIUtility.systemCopyBuffer;
 		}
	}
}
