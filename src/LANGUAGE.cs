/// <summary>
/// Values of SystemScript.language. Int constants, so callers compare them with the int directly.
/// </summary>
static class LANGUAGE
{
	public const int jp = 0;
	public const int 日本語 = 0;
	public const int en = 1;
}
