using UnityEngine;

public class ModelScaler : MonoBehaviour
{
	public GameObject goModel;


	// Start is called before the first frame update
	void Start()
	{
		float w = Screen.width;
		float h = Screen.height;
		float scale;
		Vector3 vector;
		w = 1028 / w;
		scale = 768;
		// Scale is 768 divided by screen height, e.g. 2.0 on a 384-pixel screen. w is only logged.
		scale = scale / Screen.height;
		
		vector  = new Vector3(scale, scale, scale);
		Debug.Log(w);
		Debug.Log(vector);
		goModel.transform.localScale = vector;
}


	// Update is called once per frame
	void Update()
	{

	}
}
