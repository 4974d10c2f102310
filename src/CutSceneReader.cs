using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Plays a cutscene's steps: Play, called each frame, runs every step whose time has come (earlier
/// times first, ties in list order) and ends those whose time is over.
/// </summary>
public class CutSceneReader
{
	private List<CutSceneState> _states;
	private HashSet<CutSceneState> _run = new HashSet<CutSceneState>();
	private HashSet<CutSceneState> _ended = new HashSet<CutSceneState>();
	private float _start = -1f;
	private bool _stopped;

	public CutSceneReader(List<CutSceneState> states)
	{
		_states = states;
	}

	/// <summary>
	/// False once stopped, or once every step has run and ended.
	/// </summary>
	public bool Play()
	{
		if(_start < 0f) {
			_start = Time.time;
		}
		float t = Time.time - _start;
		foreach(CutSceneState state in _states.Where(s => !_run.Contains(s) && s._startingTime <= t).OrderBy(s => s._startingTime).ToList()) {
			if(_stopped) {
				break;
			}
			_run.Add(state);
			state.Execute();
		}
		foreach(CutSceneState state in _states.Where(s => _run.Contains(s) && !_ended.Contains(s) && s._startingTime + s._totalTime <= t).ToList()) {
			_ended.Add(state);
			state.End();
		}
		return !_stopped && _ended.Count < _states.Count;
	}

	/// <summary>
	/// Ends the cutscene: stopTweens halts the camera moves it started, endSteps ends the steps
	/// still under way (a subtitle shown goes). Steps not yet run never run.
	/// </summary>
	public void Stop(bool stopTweens, bool endSteps)
	{
		_stopped = true;
		if(stopTweens) {
			iTween.Stop();
		}
		if(endSteps) {
			foreach(CutSceneState state in _states.Where(s => _run.Contains(s) && !_ended.Contains(s)).ToList()) {
				_ended.Add(state);
				state.End();
			}
		}
	}
}

/// <summary>
/// Helpers a cutscene may build on; the intro constructs it and calls nothing of it.
/// </summary>
public class CutSceneUtility
{
}
