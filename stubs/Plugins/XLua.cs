// Stand-in for the XLua asset: only its [LuaCallCSharp] attribute is used, which marks classes for Lua
// binding generation; there is no Lua runtime here, so the attribute carries nothing.
using System;

namespace XLua
{
    public class LuaCallCSharpAttribute : Attribute
    {
    }
}
