/*
 * Imports GetSystemDefaultLCID from KERNEL32.DLL for the system locale ID; Start and Update are
 * empty.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.Serialization;

public class localeset : MonoBehaviour
{
   [DllImport("KERNEL32.DLL", EntryPoint="GetSystemDefaultLCID")]
   private static extern int GetSystemDefaultLCID();


	void Start()
	{
	}

	void Update()
	{
	}
}
