/// <summary>
/// Build-wide settings. This is the free build.
/// </summary>
public class ConstantSettings
{
	public static bool _isPro = false;
}
