/// <summary>
/// The type Sound.PlaySource takes: SoundList obeys EnableSound; music passes 2 and obeys
/// EnableMusic.
/// </summary>
public enum AudioType
{
	SoundList=1
}
