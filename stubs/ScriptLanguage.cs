// Stand-in for the runtime namespaces of the engine's own script language, which the converted
// scripts import and call nothing in. No package serves them.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
	}
}
