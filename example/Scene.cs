using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/**
 * @brief The scene as the Unity scene holds it: every component of the program on its object, every public reference joined
 *
 */
public static class Scene
{
	public static Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
	public static Dictionary<Type, Component> Components = new Dictionary<Type, Component>();

	// components that belong to a screen; the rest sit on "Main", which stays active
	static Dictionary<Type, string> Placement = new Dictionary<Type, string>
	{
		{ typeof(settings), "lrSettings" }, { typeof(validator), "lrSettings" }, { typeof(SettingOwnTimes), "lrSettings" },
		{ typeof(register), "lrRegister" }, { typeof(player), "lrPlayer" }, { typeof(volume), "lrPlayer" },
		{ typeof(helpPlayer), "lrHelp" }, { typeof(license), "lrTerms" }, { typeof(language), "lrLanguage" }, { typeof(rotator), "goModel" },
	};

	// objects the scene holds hidden until the program shows them
	static string[] HiddenAtStart = { "goExiting", "goAccountDeleted", "goUpdateIcon", "mob_goDeleteAccount", "std_goDeleteAccount", "goTemplate" };

	// the toggles of which the Unity scene keeps only one on, each set in one toggle group: the group's object, the toggles' common prefix, the rest of each name
	static string[] ToggleGroups =
	{
		"tabs tgl Timing Settings Programs Statistics Help",
		"exGroupsL exGroupL 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16", "exGroupsP exGroupP 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16",
		"std_timing std_tglTiming 30 45 60 75 90 120 Own Off", "std_tab3 std_tgl RandomFav RandomGroups BodyGroups",
		"std_quality std_tglQuality High Medium Low", "std_codec std_tglQuality H264 H265", "std_music std_tglMusic On Off",
		"std_darkmode std_tglDarkmode On Off", "std_notification std_tglNotification Waves Birds Whistle Default Mute", "std_meeting std_tglMeeting On Off",
	};

	public static string[] Screens = typeof(MenuHandler).GetFields().Where(f => f.FieldType == typeof(GameObject)).Select(f => f.Name).ToArray();

	public static T Get<T>() where T : Component
	{
		return (T)Components[typeof(T)];
	}

	public static GameObject Obj(string sName, GameObject goParent = null)
	{
		GameObject go;
		if (!Objects.TryGetValue(sName, out go))
		{
			go = new GameObject(sName);
			go.transform.SetParent(goParent == null ? null : goParent.transform);
			Objects[sName] = go;
		}
		return go;
	}

	static Component Part(GameObject go, Type type)
	{
		Component c = (Component)typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
		return c ?? go.AddComponent(type);
	}

	public static void Load()
	{
		Objects.Clear();
		Components.Clear();
		GameObject goMain = Obj("Main");
		Obj("goModel");
		Obj("goTermsRegister", Obj("lrTerms"));
		Obj("goTermsExpired", Obj("lrTerms"));
		foreach (string sScreen in Screens)
		{
			Obj(sScreen);
		}

		// the exercise buttons and group toggles that exloader finds by name
		GameObject goPrograms = Obj("lrPrograms");
		for (int i = 1; i <= 50; i++)
		{
			GameObject goButton = Obj("exButton" + i, goPrograms);
			goButton.AddComponent<Button>();
			goButton.AddComponent<downloadIconHandler>();
			Obj("exButton" + i + "Play", goButton).AddComponent<Button>();
			Obj("imgDownload" + i, goButton).AddComponent<Image>();
			Obj("imgHoverBorder" + i, goButton).AddComponent<Image>();
			foreach (string sLabel in new[] { "ExLabel", "exButtonPlayLabel", "exButtonFavLabel", "exButtonRmFavLabel" })
			{
				Obj(sLabel + i, goButton).AddComponent<Text>();
			}
		}
		for (int i = 1; i <= 16; i++)
		{
			Obj("exGroupL" + i, goPrograms).AddComponent<Toggle>();
			Obj("exGroupP" + i, goPrograms).AddComponent<Toggle>();
		}

		// the favourites list item template
		GameObject goTemplate = Obj("goTemplate", goMain);
		Obj("TemplateExName", goTemplate).AddComponent<TextMeshProUGUI>();
		Obj("exImg", goTemplate).AddComponent<Image>();

		IEnumerable<Type> types = typeof(globals).Assembly.GetTypes()
			.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(downloadIconHandler))
			.OrderBy(t => t == typeof(globals) ? 0 : t == typeof(MenuHandler) ? 1 : 2).ThenBy(t => t.Name);
		foreach (Type type in types)
		{
			string sObject;
			Components[type] = Obj(Placement.TryGetValue(type, out sObject) ? sObject : "Main").AddComponent(type);
		}

		// the own-time rule (SettingOwnTimes) works on the settings screen's own-time toggles
		for (int i = 1; i <= 8; i++)
		{
			Objects["tglOwnTime" + i] = Obj("std_tglTimingOwn" + i, Obj("lrSettings"));
		}

		foreach (Component c in Components.Values)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.FieldType == typeof(GameObject))
				{
					f.SetValue(c, Obj(f.Name, c.gameObject));
				}
				else if (f.FieldType == typeof(Transform))
				{
					f.SetValue(c, Obj(f.Name, c.gameObject).transform);
				}
				else if (typeof(Component).IsAssignableFrom(f.FieldType))
				{
					Component part;
					f.SetValue(c, Components.TryGetValue(f.FieldType, out part) ? part : Part(Obj(f.Name, c.gameObject), f.FieldType));
				}
			}
		}

		foreach (string sGroup in ToggleGroups)
		{
			string[] sNames = sGroup.Split(' ');
			ToggleGroup group = (ToggleGroup)Part(Obj(sNames[0], goMain), typeof(ToggleGroup));
			foreach (string sToggle in sNames.Skip(2))
			{
				Objects[sNames[1] + sToggle].GetComponent<Toggle>().group = group;
			}
		}

		foreach (string sName in HiddenAtStart)
		{
			Objects[sName].SetActive(false);
		}
		Engine.Load();
	}

	public static IEnumerable<string> OpenScreens()
	{
		return Screens.Where(s => Objects[s].activeInHierarchy);
	}
}
