/// <summary>
/// Holds a source tag fixed to ResourceType.MAIN, preset device and token fields, and five valbevo
/// entry points. Each entry point returns at once without sending anything, and each matching
/// callBack method has an empty body, so calling them changes no state.
/// </summary>
public class StatisticMain {

	public const string source = ResourceType.MAIN;
	private static int gid = 2;
	private static string tokenId = "jjkijk";
	private static string imei ="102201000010001";
	private static string phoneModel = "unknow";
	private static string tokenMd5;
	public static int gdi_id = 0;

	#region VALBEVO
	public static void valbevoInit()
	{
        return;
	}

	static void callBackValbevoInit(string json){
	}

	public static void valbevoRegister(string username, string password)
	{
        return;
	}

	static void callBackValbevoRegister(string json){
	}

	public static void valbevoLogin(string username, string password)
	{
        return;
	}
	

	static void callBackValbevoLogin(string json){
	}
	
	public static void valbevoCheck()
	{
        return;
	}
	

	static void callBackValbevoCheck(string json){
	}

	public static void valbevoPay(float money)
	{
        return;
	}
	

	static void callBackValbevoPay(string json){
	}

	#endregion
}
