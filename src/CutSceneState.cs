/*
 * Defines cutscene steps that act on scene objects by name: the base keeps the name and timing,
 * and each subclass's Execute either instantiates a prefab or destroys an object found by name. A
 * loadprefab step and a destroyprefab step with the same name create and then remove one instance.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Timers;


using Hayate;

/// <summary>
/// One timed step of a cutscene: Execute runs at _startingTime, counted from the cutscene's start,
/// and End once its _totalTime is over.
/// </summary>
public abstract class CutSceneState
{
	public string _name;
	public float _startingTime;
	public float _totalTime;

	public CutSceneState(string name, float startingTime, float totalTime)
	{
		_name = name;
		_startingTime = startingTime;
		_totalTime = totalTime;
	}

	public abstract void Execute();

	/// <summary>
	/// Does nothing by default, and no subclass here overrides it.
	/// </summary>
	public virtual void End()
	{
	}
}

public class CutSceneState_loadprefab : CutSceneState
{
	public CutSceneState_loadprefab(string name, float startingTime, float totalTime) : base(name, startingTime, totalTime)
	{
	}
	
	public override void Execute()
	{
		Debug.Log("Loaded prefab " + _name);
		// The path depends on the loaded level: name "Door" in level "Intro" loads
		// "Prefabs/Cutscenes/Intro/Door".
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Cutscenes/" + UnityEngine.Application.loadedLevelName + "/"+_name));
	}
}

public class CutSceneState_destroyprefab : CutSceneState
{
	public CutSceneState_destroyprefab(string name, float startingTime, float totalTime) : base(name, startingTime, totalTime)
	{
	}
	
	public override void Execute()
	{
		Debug.Log("Destroy prefab " + _name);
		// Unity names instantiated copies with a "(Clone)" suffix, so this finds objects created
		// by the load step.
		UnityEngine.Object.DestroyImmediate(GameObject.Find(_name+"(Clone)"));
	}
}

public class CutSceneState_destroy : CutSceneState
{
	public CutSceneState_destroy(string name, float startingTime, float totalTime) : base(name, startingTime, totalTime)
	{
	}
	
	public override void Execute()
	{
		Debug.Log("Destroy prefab " + _name);
		// Matches the exact object name, with no "(Clone)" suffix.
		UnityEngine.Object.DestroyImmediate(GameObject.Find(_name));
	}
}
