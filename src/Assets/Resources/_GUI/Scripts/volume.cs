using UnityEngine;
using UnityEngine.UI;

public class volume : MonoBehaviour
{
	public AudioSource aSourceSpeak;
	public AudioSource aSourceMusic;

	public Slider AudioSlider;
	public Slider AudioSliderBig;

	public Toggle tglMute;
	public Toggle tglMuteBig;
	public Toggle tglMuteP;
	public Image imgVolumeHandle;
	public Image imgVolumeHandleBig;

	bool bMuteStateLast = false;
	bool bVideoPrepareStateLast = false;
	float fAudioPrev = 0;
	public static DeviceOrientation OrientationPrev;

	public void SetVolumeBySlider()
	{
		float fAudioVolume=0;

		if (false == globals.bVideoPrepared)
		{
			return;
		}

		if (globals.bGuiSmallScreen)
		{
			fAudioVolume = AudioSliderBig.value;
			fAudioPrev = AudioSliderBig.value;
			globals.iVolume = (int)(AudioSliderBig.value * 1000);
		}
		else
		{
			fAudioVolume = AudioSlider.value;
			fAudioPrev = AudioSlider.value;
			globals.iVolume = (int)(AudioSlider.value * 1000);
		}

		aSourceSpeak.volume = fAudioVolume;
		aSourceMusic.volume = fAudioVolume;
		globals.bSettingsNeedSave = true;
	}

	// Use this for initialization
	void Start()
	{
		AudioSlider.value = AudioSliderBig.value = globals.iVolume / 1000f;
	}

	public void MuteClick()
	{
		if (globals.bGuiSmallScreen)
		{
			if (globals.Orientation == DeviceOrientation.Portrait)
			{
				if (true == tglMuteP.isOn)
				{
					globals.bMute = true;
				}
				else
				{
					globals.bMute = false;
				}
			}

			if (globals.Orientation == DeviceOrientation.LandscapeLeft)
			{
				if (true == tglMuteBig.isOn)
				{
					globals.bMute = true;
				}
				else
				{
					globals.bMute = false;
				}
			}
		}
		else
		{
			if (true == tglMute.isOn)
			{
				globals.bMute = true;
			}
			else
			{
				globals.bMute = false;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		tglMuteP.isOn = globals.bMute;
		tglMuteBig.isOn = globals.bMute;
		tglMute.isOn = globals.bMute;

		if (bMuteStateLast == globals.bMute && bVideoPrepareStateLast == globals.bVideoPrepared)
		{
			return;
		}

		if (globals.bMute || false == globals.bVideoPrepared)
		{
			imgVolumeHandle.enabled = false;
			imgVolumeHandleBig.enabled = false;
			fAudioPrev = aSourceSpeak.volume;
			aSourceSpeak.volume = 0;
			aSourceMusic.volume = 0;
			AudioSliderBig.interactable = false;
			AudioSlider.interactable = false;
		}
		else
		{
			imgVolumeHandle.enabled = true;
			imgVolumeHandleBig.enabled = true;
			aSourceSpeak.volume = fAudioPrev;
			aSourceMusic.volume = fAudioPrev;
			AudioSliderBig.interactable = true;
			AudioSlider.interactable = true;
			SetVolumeBySlider();
		}

		bMuteStateLast = globals.bMute;
		bVideoPrepareStateLast = globals.bVideoPrepared;
	}
}
