// Stand-in for Beebyte Obfuscator's attributes (Beebyte.Obfuscator): markers only, nothing is obfuscated.
namespace Beebyte.Obfuscator
{
	// Keeps a member out of obfuscation.
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class SkipAttribute : System.Attribute { }
}
