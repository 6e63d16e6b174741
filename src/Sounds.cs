/// <summary>
/// The player's sounds: indices into AudioHandler's clip list.
/// </summary>
public static class Sounds
{
	public const int JUMP = 0;
	public const int DOUBLE_JUMP = 1;
	public const int THROW_SIDE = 2;
	public const int TELEP = 3;
	public const int LAND = 4;
	public const int DIE = 5;
}
