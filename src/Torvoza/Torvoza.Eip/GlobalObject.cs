// Sign-in belongs to the Torvoza shell that hosts this station; run on its own, the station's user is
// the operating system's user (a plain stand-in for the shell's sign-in).
using System;

namespace Torvoza.Eip
{
    public static class GlobalObject
    {
        public static string UserID = Environment.UserName;
    }
}
