/// <summary>
/// Plain data holder with one public int field and one public string field and no behaviour.
/// </summary>
public class DataTest
{
	public int a;
	public string c;
}
