/// <summary>
/// Settings that last for the whole session: sound (on unless turned off) and the chosen dog.
/// </summary>
public class AppController
{
	public static bool IsSound = true;

	public static int DogNumber;
}
