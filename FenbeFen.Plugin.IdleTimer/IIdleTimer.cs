/*
 * Declares two commands, Activate and Disable, that take no arguments and return nothing.
 */
namespace FenbeFen.Plugin.IdleTimer
{
    public interface IIdleTimer
    {
        void Activate();

        void Disable();
    }
}
