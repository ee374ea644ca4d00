/// <summary>
/// Answer codes of the game's server calls.
/// </summary>
public class ServerConstants {

	public enum ResponceStatusCodes
	{
		Success,
		NetworkError
	}
}
