// Stand-in for Java's java.lang.Runtime (Mono.Android's Java.Lang.Runtime): the free memory of this process's heap.
using System;

namespace Java.Lang
{
    public sealed class Runtime : Object
    {
        static readonly Runtime runtime = new Runtime();

        Runtime()
        {
        }

        public static Runtime GetRuntime()
        {
            return runtime;
        }

        public long FreeMemory()
        {
            return Math.Max(0, GC.GetGCMemoryInfo().HeapSizeBytes - GC.GetTotalMemory(false));
        }
    }
}
