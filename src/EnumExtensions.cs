/*
 * Tests whether all bits of flag are set in self by widening both to unsigned 64-bit integers. A
 * zero flag always passes, and differing enum types throw.
 */
using System;

public static class EnumExtensions
{
    public static bool HasFlag(this Enum self, Enum flag)
    {
        if (self.GetType() != flag.GetType())
        {
            throw new ArgumentException("flag の型が、現在のインスタンスの型と異なっています。");
        }

        var nSelf = Convert.ToUInt64(self);
        var nFlag = Convert.ToUInt64(flag);

        return (nSelf & nFlag) == nFlag;
    }
}
