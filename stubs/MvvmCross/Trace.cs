// Stand-in for MvvmCross (not served by any registry here): its trace, written through
// System.Diagnostics.Trace.
using System;

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public static class MvxTrace
    {
        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            // Writes straight to System.Diagnostics.Trace with the level as prefix; MvvmCross's
            // MvxTrace instead passes each line to the IMvxTrace set up at startup.
            System.Diagnostics.Trace.WriteLine(level + ": " + (args.Length == 0 ? message : String.Format(message, args)));
        }

        public static void Warning(string message, params object[] args)
        {
            Trace(MvxTraceLevel.Warning, message, args);
        }

        public static void Error(string message, params object[] args)
        {
            Trace(MvxTraceLevel.Error, message, args);
        }
    }
}

namespace MvvmCross.Platform
{
    using MvvmCross.Platform.Platform;

    public static class Mvx
    {
        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            MvxTrace.Trace(level, message, args);
        }
    }
}
