// Stand-in for the Boo runtime helper that compiled UnityScript calls (Boo.Lang is not on NuGet).
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's +: the two operands joined as text.</summary>
		public static string op_Addition(object lhs, object rhs) => "" + lhs + rhs;
	}
}
