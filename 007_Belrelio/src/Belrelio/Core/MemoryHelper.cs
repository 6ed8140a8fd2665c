/*
 * Forces three full garbage collections in a row, reading the Java runtime's free memory before
 * and after.
 */
using System;

namespace Belrelio.Core
{
    public static class MemoryHelper
    {
        public static void GCToLog()
        {
            long freeMemory = Java.Lang.Runtime.GetRuntime().FreeMemory();
            GC.Collect();
            GC.Collect();
            GC.Collect();
            freeMemory = Java.Lang.Runtime.GetRuntime().FreeMemory();
        }
    }
}
