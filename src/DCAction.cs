using System;

/// <summary>
/// An event that works as a default value: a struct, so a field nobody initialised is ready to use.
/// Subscribe through the field itself (obj.field.OnAction += h); a copy has its own handlers.
/// </summary>
public struct DCAction {
	public event Action OnAction;

	public void doAction() {
		if (OnAction != null) OnAction();
	}
}

public struct DCAction<T> {
	public event Action<T> OnAction;

	public void doAction(T value) {
		if (OnAction != null) OnAction(value);
	}
}
