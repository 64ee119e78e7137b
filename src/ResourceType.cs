/// <summary>
/// Channel codes identify the distribution source. The values are mixed in case, so comparisons
/// must match exactly.
/// </summary>
public class ResourceType{
	public const string MAIN = "MAIN";		//默认 
	public const string WAPS = "WAPS";		//点金360
	public const string MZW = "muzhiwan";	//木之玩
	public const string P360 = "360";		//360
	public const string WFK = "WP";			//玩发科
	public const string DIANXIN = "DIANXIN";//电信
	public const string LIANTONG = "LIANTONG";	//联通
	public const string YIDONG = "YIDONG";	//移动
	public const string YBK = "yinbeike"; //银贝壳
	public const string YOUWAN = "YOUWAN";	//有玩
	public const string GOOGLEPLAY = "GOOGLEPLAY" ;//内服
	public const string APPSTORE = "appstore"; //IOS

}
