/*
 * Pop-up layouts by number of options offered: one or two.
 */
namespace Utilities.UI.PopUps
{
    public enum Types {OneOption, TwoOptions}
}
