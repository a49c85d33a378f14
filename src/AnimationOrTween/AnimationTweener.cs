namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tweeners will play in.
	/// </summary>

	public enum Direction
	{
		Reverse		= -1,
		Toggle		= 0,
		Forward		= 1,
	}

	/// <summary>
	/// Whether to disable the game object if the tween's duration is zero.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}

	/// <summary>
	/// Whether the game object is to be enabled if it's not already when the animation starts to play.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values keep serialized settings stable if the order changes.
		/// </summary>
		DoNothing			= 0,
		EnableThenPlay		= 1,
		IgnoreDisabledState	= 2,	
	}

	/// <summary>
	/// What triggered the call to the animations.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
