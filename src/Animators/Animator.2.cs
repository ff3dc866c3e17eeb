namespace Draranor.Animators {
	/// <summary>
	/// Signatures for animation state change and completion events.
	/// </summary>
	public delegate void StateChangedEventHandler(object source, StateChangedEventArgs eventArgs);
	public delegate void CompletedEventHandler(object source, AnimationCompletedEventArgs eventArgs);
}
