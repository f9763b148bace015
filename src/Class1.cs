/*
 * Declares an empty public class that has no members or behavior.
 */
using System.Web;

namespace MyHttpHandler
{
    public class Class1
    {
    }
}
