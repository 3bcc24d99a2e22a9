using UnityEngine;

public class framerate : MonoBehaviour
{


    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // In state 7, -1 uses the platform default rate. All other states cap at 25 fps.
        if (globals.iProgramState==7)
            Application.targetFrameRate = -1;
        else
            Application.targetFrameRate = 25;
    }
}
