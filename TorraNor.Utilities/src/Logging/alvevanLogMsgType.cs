using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TorraNor.Utilities.Logging
{
    /// <summary>
    /// Enum specifying what kind of event occured, and is being logged.  For instance, a alvevanLogMsgType.System is one generated through libraries 
    /// or application code seperate from direct user interaction.  These messages are not displayed to users through the voyager gui.
    /// </summary>
    public enum alvevanLogMsgType
    {
        /// <summary>
        /// Unknown is the zero value, so an unset field of this type defaults to Unknown rather
        /// than System or User.
        /// </summary>
        Unknown,
        System, // our own code in class libraries or elsewhere wihtout user interaction
        User,  // any event that occurs due to direct user interaction with the record, ie match, data edit
        Error  // a failure caught and logged by library code
    }
}
