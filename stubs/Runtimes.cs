// Stand-ins for the Boo and UnityScript runtimes that the scripts, converted from UnityScript, name.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}

// The scripts only name it in their using lines.
namespace UnityScript.Lang { }
