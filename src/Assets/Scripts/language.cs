/*
 * Holds references to a welcome object and its text; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using SimpleSQL;

public class language : MonoBehaviour
{
	public GameObject goWelcome;
	public Text txtWelcome;

	void Start()
	{
	}

	void Update()
	{
	}
}
