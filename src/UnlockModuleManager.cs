/*
 * The unlock modules are built once, in Start or at the first event that arrives before it, and
 * then game start, wave done, game end and XP redeem are passed to each module. Game start and end
 * are found by polling Control's mode every frame and acting only when it changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the unlock modules (the named ones and one per class still to be redeemed at an XP
/// level) and calls their hooks. Game start and game end are seen from Control's state.
/// </summary>
public class UnlockModuleManager : MonoBehaviour
{
	public List<string> moduleNames = new List<string> { "Bankers", "Odyssey", "Specials3" };
	/// <summary>
	/// Paired by index with moduleNames: each name becomes the type UnlockModule_&lt;name&gt;,
	/// bound to the class number at the same index.
	/// </summary>
	public List<int> moduleClasses = new List<int> { 18, 33, 31 };

	public List<UnlockModule_Base> unlockModules = new List<UnlockModule_Base>();

	private bool initialised = false;
	private Control.State lastMode = Control.State.nothing;

	private static UnlockModuleManager _instance;
	public static UnlockModuleManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(UnlockModuleManager)) as UnlockModuleManager;
			}
			return _instance;
		}
	}

	void Start()
	{
		Init();
	}

	void Init()
	{
		if (initialised)
			return;
		initialised = true;

		for (int i = 0; i < moduleNames.Count; i++) {
			AddUnlockModule(Activator.CreateInstance(Type.GetType("UnlockModule_" + moduleNames[i])) as UnlockModule_Base, moduleClasses[i]);
		}
		for (int i = 0; i < CharacterClassData.characterClasses.Count; i++) {
			// A plain base module is added for each class that is redeemed at an XP level and
			// whose ReturnClassCount is zero.
			if (CharacterClassData.characterClasses[i].needsRedeeming && CharacterClassData.Instance.ReturnClassCount(i) == 0)
				AddUnlockModule(new UnlockModule_Base(), i);
		}
	}

	void AddUnlockModule(UnlockModule_Base module, int classId)
	{
		module.Init(classId);
		unlockModules.Add(module);
		module.PostInit();
	}

	public void RemoveUnlockModule(UnlockModule_Base module)
	{
		unlockModules.Remove(module);
	}

	void Update()
	{
		if (Control.Instance == null)
			return;
		Control.State mode = Control.Instance.mode;
		if (mode == lastMode)
			return;
		lastMode = mode;
		if (mode == Control.State.gameplay)
			SendGameStarted();
		if (mode == Control.State.gameover)
			SendGameEnded();
	}

	void SendGameStarted()
	{
		Init();
		// A copy of the list is walked because a module can remove itself during its hook, as the
		// base Redeem does.
		foreach (UnlockModule_Base m in unlockModules.ToArray()) m.GameStarted();
	}

	public void SendWaveDone()
	{
		Init();
		foreach (UnlockModule_Base m in unlockModules.ToArray()) m.WaveDone();
	}

	void SendGameEnded()
	{
		Init();
		foreach (UnlockModule_Base m in unlockModules.ToArray()) m.GameEnded();
	}

	public void SendRedeemEvent(int xpLevel)
	{
		Init();
		foreach (UnlockModule_Base m in unlockModules.ToArray()) m.Redeem(xpLevel);
	}
}
