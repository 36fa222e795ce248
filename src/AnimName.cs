/// <summary>
/// Collects animation names as string constants, so callers can name a clip with a readable
/// identifier such as run or kick instead of its raw name. The numbered groups (idle_1 to idle_5,
/// jump_1 to jump_3, ski_1 and ski_2) and the biterope set are separate names, and each maps to its
/// own distinct string. Being const, the values are fixed at compile time.
/// </summary>
internal class AnimName{
	public const string idle = "huxi";
	public const string idle_1 = "dahaqian";
	public const string idle_2 = "ditouwen";
	public const string idle_3 = "huxizayan";
	public const string idle_4 = "huxizayansichukan";
	public const string idle_5 = "huxizayanyuyanzuzhuan";
	public const string run = "paoXIU2";
	public const string back = "houtui2";
	public const string push = "tuishitou";
	public const string knock = "paoZhuang";
	public const string dash = "paoZhuang3";
	public const string kick = "Ashiyan";
	public const string dashknock = "paoZhuang4";
	public const string eat = "chi";
	public const string openswitch_down = "ladongyaogan1";
	public const string jump_1 = "paotiao2";
	public const string jump_2 = "paotiao3";
	public const string jump_3 = "paotiao4";
	public const string ski_1 = "tiaohenghua";
	public const string ski_2 = "tiaohenghua2";
	public const string hithead = "beiza";
	public const string howl_happy = "shenglihoujiao";
	public const string howl_anger = "zhandouhoujiao";
	public const string biterope = "yaoshengzi1-5";
	public const string biterope_idle = "yaoshengzi1-6";
	public const string biterope_back = "yaoshengzi2";
	public const string biterope_front = "yaoshengzi4";
}
