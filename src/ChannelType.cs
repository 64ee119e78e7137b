/// <summary>
/// Two string constants that name channels; because they are const, they can serve as switch
/// labels.
/// </summary>
public class ChannelType
{
	public const string CHANNEL_NULL = "channel_null";
	public const string CHANNEL_LJ = "channel_lj";
}
