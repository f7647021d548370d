/*
 * Declares void event-handler delegates that take a sender plus zero to four typed arguments,
 * placed directly in the System namespace.
 */
namespace System {
    public delegate void GenericEventHandler(object sender);
    /// <summary>
    /// These share one name but differ in generic parameter count, so each is a distinct type
    /// chosen by how many type arguments are given.
    /// </summary>
    public delegate void GenericEventHandler<T>(object sender, T arg);
    public delegate void GenericEventHandler<T, T1>(object sender, T arg, T1 arg1);
    public delegate void GenericEventHandler<T, T1, T2>(object sender, T arg, T1 arg1, T2 arg2);
    public delegate void GenericEventHandler<T, T1, T2, T3>(object sender, T arg, T1 arg1, T2 arg2, T3 arg3);
}
