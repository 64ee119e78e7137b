/// <summary>
/// Integer costs: create code 20, strength restore and immediate breed 100.
/// </summary>
public class PriceList {
    //创建码
    public const int CREATE_CODE = 20;
    //恢复体力
    public const int STRENGTH = 100;
    //立即繁殖
    public const int IMMEDIATELY_BREED = 100;
}
