/*
 * Joins strings into one pipe-terminated text for a dropdown list. For example, ["A","","B"] gives
 * "A| |B|". An empty list gives the single blank entry " |", so the result is never empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorraNor.Utilities.UI
{
    public class alvevanC1FlexGridUtilities
    {
        #region Public Methods
        public static string DropDownListBuilder(List<string> strings)
        {
            StringBuilder returnVal = new StringBuilder();

            if (strings.Count == 0)
                return EmptyDropDownListBuilder();
            else
                foreach (string s in strings)
                {
                    // Cant have a string of 0 length in the dropdown list - set it to a space if this happens
                    if (!(s.Length > 0))
                        returnVal.Append(" ");
                    else
                        returnVal.Append(s);
                    // The pipe follows every item, including the last, which matches the trailing
                    // pipe of the empty form.
                    returnVal.Append("|");
                }
            return returnVal.ToString();
        }
        public static string EmptyDropDownListBuilder()
        {
            return " |";
        }
        #endregion
    }
}
