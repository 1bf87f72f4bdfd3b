/// <summary>
/// This class stores all the names for modules. Use it to retrieve a specific module
/// right from your code.
/// </summary>
public class DataNames
{
	//data module names
	public static string GAME = "GameDataModule";
	public static string LANGUAGE = "LanguageDataModule";
	public static string AUDIO = "AudioDataModule";
	public static string ADVERTISEMENT = "AdvertisementDataModule";
	public static string Chest = "ChestDataModule";
	public static string BoxDataModule = "BoxDataModule";

    public static string Role = "RoleDataModule";

	public static string Theme = "ThemeDataModule";

    public static string TurntableDataModule = "TurntableDataModule";
    public static string ShopDataModule = "ShopDataModule";
	public static string RankingDataModule = "RankingDataModule";


    public static string LadderDataModule = "LadderDataModule";
    public static string HomepageGift = "HomepageGift";
    public static string ChapterDataModule = "ChapterDataModule";
    public static string LEVEL = "LevelDataModule";
	public static string Props = "PropsDataModule";
	public static string LevelBox = "LevelBoxDataModule";

	public static string ExcelDataModule = "ReadExcelDataModule";
}
