using System.IO;
using UnityEngine;

/**
 * @brief Terms and licence: package licence, licence refresh and the outcome of a purchase
 *
 */
public class terms : MonoBehaviour
{
	public register Register;

	/**
	 * @brief Package licence of a company installation, shipped beside the program
	 *
	 */
	public string GetPkgLic()
	{
		string sFile = Application.dataPath + "/pkglic.txt";
		if (!File.Exists(sFile))
		{
			return "";
		}
		return File.ReadAllText(sFile).Trim();
	}

	public void UpdateLicense(string sLic)
	{
		StartCoroutine(Register.UpdateLicenseTask(sLic));
	}

	public void PurchaseSucceed(string sReceipt)
	{
		Debug.Log("PurchaseSucceed:" + sReceipt);
		globals.bLicOk = true;
		globals.iProgramState = 4;
	}

	public void PurchaseFailed()
	{
		globals.sMessageBoxMessage = parser.Txt("_PURCHASE_FAILED");
	}
}
