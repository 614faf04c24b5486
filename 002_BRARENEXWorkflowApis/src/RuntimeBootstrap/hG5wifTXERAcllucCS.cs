/*
 * The static constructors of both ModuleInitializer and ModuleStartupTrigger call
 * j6Mc5WRj0WVbvfYsrR.gnuJOJlPARncrhiDd4.QO21hiOw8nM, once per type, before that type is first
 * used. Calling the empty Touch method forces this for ModuleInitializer.
 */
using System.Runtime.CompilerServices;

namespace RuntimeBootstrap
{
    internal partial class ModuleInitializer
    {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Touch()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleInitializer()
        {
            Initialize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleInitializer()
        {
            j6Mc5WRj0WVbvfYsrR.gnuJOJlPARncrhiDd4.QO21hiOw8nM();
        }
    }
}

internal class ModuleStartupTrigger
{
    static ModuleStartupTrigger()
    {
        j6Mc5WRj0WVbvfYsrR.gnuJOJlPARncrhiDd4.QO21hiOw8nM();
    }
}
