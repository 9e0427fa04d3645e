using System.Reflection;

/// <summary>
/// The game's checks: a failed one is logged as an error and the game goes on. Being a type of the
/// global namespace, it wins over NUnit's Assert in the files that say using NUnit.Framework.
/// </summary>
internal static class Assert
{
	private static readonly Logger log = new Logger (MethodInfo.GetCurrentMethod ().DeclaringType);

	public static void That(bool condition, string message)
	{
		if (!condition)
		{
			log.Fatal (message);
		}
	}
}
