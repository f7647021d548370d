using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace TorraNor.Utilities.DevEx
{
    /// <summary>
    /// Provides a value-editing control with spin buttons which allow you to increment and decrement the target value.
    /// </summary>
    public class alvevanRepositoryItemSpinEdit : RepositoryItemSpinEdit
    {
        ///<summary>
        ///</summary>
        [DefaultValue(false)]
        [Category("TorraNor Settings")]
        [Description("Set if integer values only are accepted.")]
        [DisplayName("Allow Integers Only")]
        public bool AllowIntegersOnly
            {
            get
                {
                // The integer-only flag is stored as the inverse of IsFloatValue, so the two can
                // never disagree. The DefaultValue of false means float input is the designer's
                // baseline.
                return !IsFloatValue;
                }
            set
                {
                IsFloatValue = !value;
                }
            }
        }
}
