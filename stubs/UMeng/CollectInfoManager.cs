// Stand-in for the UMeng analytics CollectInfoManager: collects nothing; only its switch is kept.
public class CollectInfoManager
{
	public static readonly CollectInfoManager instance = new CollectInfoManager();

	public bool enableUMeng = true;
}
