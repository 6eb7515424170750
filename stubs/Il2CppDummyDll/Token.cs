// Stand-in for the Il2CppDumper dummy-dll attributes (the decompiler's metadata markers; not available here).
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TokenAttribute : Attribute { public string Token; }
}
