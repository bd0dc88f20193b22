/// <summary>
/// Eight direction codes from 0 to 7. After UP, the left-side values are not in rotational order.
/// </summary>
public class TDirection
{
    public const int DOWN = 0;
	public const int RIGHT_DOWN = 1;
	public const int RIGHT = 2;
	public const int RIGHT_UP = 3;
	public const int UP = 4;
	public const int LEFT = 5;
	public const int LEFT_UP = 6;
	public const int LEFT_DOWN = 7;
	

}
