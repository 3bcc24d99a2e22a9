/*
 * An empty MonoBehaviour with only an empty public constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public class lic_validator : MonoBehaviour
{
	public lic_validator()
	{
	}
}
