/*
 * Loading state with two values, ON and OFF, where ON is the default.
 */
namespace Loading
{
    public enum LoadingState {ON, OFF}
}
