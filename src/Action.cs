using UnityEngine;

/// <summary>
/// An action in the environment: played like a trigger, it reports back through EndAction.
/// </summary>
public class Action : Trigger_AM {

	protected override void Report() {
		LogicManager.InstanceLogicManager().EndAction();
	}
}
