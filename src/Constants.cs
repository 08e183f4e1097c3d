/// <summary>
/// PlayerPrefs keys shared between scripts.
/// </summary>
public static class Constants
{
	/// <summary>
	/// When the lockout began, as DateTime.ToBinary text.
	/// </summary>
	public const string PecockDeadTime = "PecockDeadTime";
}
