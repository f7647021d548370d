using System;

namespace TorraNor.Utilities
{
    public enum alvevanDiagnosticType
    {
        Info,
        Warning,
        Error,
        Critical
    }


    public enum alvevanConnectionState
    {
        Unknown,
        Connected,
        Disconnected,

    }

    /// <summary>
    /// Bitwise flags for data operations.
    /// </summary>
    [Flags]
    public enum alvevanOperationType
    {
        None   = 0x00000000,
        Display = 0x00000001,
        Report = 0x00000002,
        Modify = 0x00000004,
        Delete = 0x00000008,
        Export = 0x00000010, // the ability to export raw data rather than just view in cinema
        NewLayer = 0x00000020, // ability to add new layer
        NewFieldOp = 0x00000040, // ability to add new field operation
        /// <summary>
        /// All sets the low 24 bits, which covers every flag above plus unassigned bits up to
        /// 0x00800000. The top 8 bits stay clear.
        /// </summary>
        All    = 0x00FFFFFF,
		
    }
}
