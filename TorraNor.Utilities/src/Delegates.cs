/*
 * Delegate shape for invoking a member on a target with any arguments.
 */
namespace TorraNor.Utilities
{
    public delegate object GenericInvoker( object target, params object[] arguments );
}
