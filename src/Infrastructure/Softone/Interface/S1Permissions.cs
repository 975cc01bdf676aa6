/*
 * Permission values in which every member except View sets one distinct bit.
 */
namespace Infrastructure.Softone.Interface
{
    public enum S1Permissions
    {
        /// <summary>
        /// View is 0, the value when no bit is set; combining others with OR gives, e.g.,
        /// Insert|Delete = 5.
        /// </summary>
        View = 0x00000000,
        Insert = 0x00000001,
        Modify = 0x00000002,
        Delete = 0x00000004,
        NoExecution = 0x00000008
    }
}
