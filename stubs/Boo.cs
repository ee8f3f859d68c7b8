// Replacement for the one member of Boo's runtime (Boo.Lang) that src/ calls; the package is not served here.
namespace Boo.Lang.Runtime;

public static class RuntimeServices
{
    public static string op_Addition(string lhs, object rhs) => lhs + rhs;
}
