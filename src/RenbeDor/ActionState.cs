/*
 * Outcomes of an action: success, error, cancel or permission not granted.
 */
namespace RenbeDor
{
    public enum ActionState { Success, Error, Cancel, PermisionNotPermitted };
}
