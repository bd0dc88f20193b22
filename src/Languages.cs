/// <summary>
/// Language values as StorageStruct.my.language holds them; the numbers are TLanguage's.
/// </summary>
public enum LanguageTypes
{
	HK = TLanguage.EN,
	CN = TLanguage.CN
}

public enum LanValue
{
	zhCN = TLanguage.CN
}

namespace data
{
	public enum Language
	{
		English = TLanguage.EN,
		Chinese = TLanguage.CN
	}
}
