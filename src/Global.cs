/// <summary>
/// Lengths of time in milliseconds.
/// </summary>
public class Global
{
	public const long SECOND = 1000L;
	public const long MINUTE = 60 * SECOND;
	public const long HOUR = 60 * MINUTE;
	public const long DAY = 24 * HOUR;
	public const long WEEK = 7 * DAY;
	public const long TWOWEEKS = 2 * WEEK;
}
