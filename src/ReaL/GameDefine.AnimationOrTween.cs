// NGUI's tween enums as the game's defines carried them (moved out of GameDefine.cs). They duplicate
// the NGUI package's own, so only the NGUI stand-in's copy is built.
namespace AnimationOrTween
{
	/// <summary>
	/// Tween animations play forward or play backward.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The signs matter: -1 means backward and 1 means forward. Toggle flips the current
		/// direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What triggers the activation of the tweener.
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

	/// <summary>
	/// What to do if the tweened object is currently disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing.
		/// </summary>

		DoNothing,

		/// <summary>
		/// Enable the object(s) then play the tween animation on them.
		/// </summary>

		EnableThenPlay,
	}

	/// <summary>
	/// What to do after the tweener has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Disable the game object these tween(s) are attached to after the animation finishes.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do nothing.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the game object these tween(s) are attached to after the animation finishes.
		/// </summary>

		DisableAfterForward = 1,
	}
}
