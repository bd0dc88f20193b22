/// <summary>
/// Two integer language-code constants and an empty constructor.
/// </summary>
public class TLanguage
{
    // 英语
    public const int EN = 0;
   
    // 汉语
    public const int CN = 1;

    public TLanguage()
    {
    }
}
