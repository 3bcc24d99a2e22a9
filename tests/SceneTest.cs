using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test helper: a fresh data folder, the program's static state as a new process has it, the scene loaded from the example host
public abstract class SceneTest : IDisposable
{
	protected readonly string sData = Directory.CreateTempSubdirectory("breakpro-data").FullName;
	protected readonly string sVideos = Directory.CreateTempSubdirectory("breakpro-videos").FullName;
	protected readonly string sUploads = Path.Combine(Path.GetTempPath(), "breakpro-uploads-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> Log = new List<string>();
	HttpListener server;

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", sData);
		Environment.SetEnvironmentVariable("UNITY_WEB_REDIRECT", "http://127.0.0.1:" + FreePort());	// nothing listens there
		Application.logMessageReceived += OnLog;
	}

	void OnLog(string sMessage, string sStack, LogType type)
	{
		Log.Add((LogType.Log == type ? "" : type + ": ") + sMessage);
	}

	protected static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int iPort = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return iPort;
	}

	protected void StartServer(string sVersion = "3.7")
	{
		int iPort = FreePort();
		server = Server.Start(iPort, sVersion, sVideos, sUploads);
		Environment.SetEnvironmentVariable("UNITY_WEB_REDIRECT", "http://127.0.0.1:" + iPort);
	}

	// the program's static state as a new process has it, restored before each start
	static readonly Dictionary<FieldInfo, object> StartState = typeof(globals).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => Copy(f.GetValue(null)));

	static object Copy(object o)
	{
		return o is Array a ? a.Clone() : o is ICollection ? Activator.CreateInstance(o.GetType()) : o;	// the collections start empty
	}

	// a new start of the program on the same data folder
	protected void Load()
	{
		foreach (var (f, o) in StartState)
		{
			f.SetValue(null, Copy(o));
		}
		Engine.Reset();
		Scene.Load();
	}

	// a start after an earlier run has saved the settings
	protected void LoadSaved(bool bLicensed = true)
	{
		Load();
		Frames(0.5f);
		globals.bSettingsNeedSave = true;
		Frames(0.2f);
		Load();
		globals.bLicOk = bLicensed;	// behind the licence check
	}

	// a licensed start, then the menu's tab iState opened
	protected void OpenTab(int iState)
	{
		LoadSaved();
		Frames(1);
		Get<MenuHandler>().select(iState);
		Frames(0.2f);
	}

	protected void Frames(float fSeconds, float fDt = 0.1f)
	{
		Engine.Run(fSeconds, fDt);
	}

	protected static T Get<T>() where T : Component
	{
		return Scene.Get<T>();
	}

	protected static T Ui<T>(string sName) where T : Component
	{
		return Scene.Objects[sName].GetComponent<T>();
	}

	protected static bool Shown(string sName)
	{
		return Scene.Objects[sName].activeInHierarchy;
	}

	protected string Video(int iEx)
	{
		return Path.Combine(sData, iEx + ".mp4");
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		if (null != server)
		{
			server.Stop();
		}
		Engine.Reset();
		foreach (string sDir in new[] { sData, sVideos, sUploads }.Where(Directory.Exists))
		{
			Directory.Delete(sDir, true);
		}
	}
}
