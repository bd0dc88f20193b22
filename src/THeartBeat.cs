/// <summary>
/// Integer codes for heartbeat notifications such as mail, chat, payment and alliance events. The
/// codes run from 1 to 17, 11 is declared after 12, and no constant here uses 14.
/// </summary>
public class THeartBeat
{
	
    // 有新邮件、聊天记录

    public const int NEW_MAIL = 1;
    public const int NEW_CHAT = 2;
    public const int PAYMENT = 3;

    public const int ALLIANCE_AGREE = 4;
    public const int ALLIANCE_REFUSE = 5;
    public const int STATE_JOIN_ALLIANCE = 6;
    public const int STATE_NEW_PRIVATE_CHAT = 7;
    public const int STATE_DISBAND_ALLIANCE = 8;
    public const int STATE_LEFT_ALLIANCE = 9;
    public const int STATE_NEW_ALLIANCE_CHAT = 10;
	
	public const int STATE_REFRESH_NEED_HELP = 12;
	public const int STATE_NEW_NEED_HELP = 11;
    public const int STATE_REFRESH_Alliance_Character = 13;
    public const int STATE_REFRESH_RESOURCE = 15;
    public const int STATE_CLOSE_USER = 16;
    public const int STATE_UPDATE_USER = 17;
	
    public THeartBeat()
    {
    }
}
