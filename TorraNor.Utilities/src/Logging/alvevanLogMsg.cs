using System;

namespace TorraNor.Utilities.Logging
{
    /// <summary>
    /// The log4net message object of the ILog extensions: the text and who caused it.
    /// </summary>
    [Serializable]
    public class alvevanLogMsg
    {
        public alvevanLogMsg(string message, alvevanLogMsgType msgType)
        {
            Message = message;
            MsgType = msgType;
        }

        public string Message { get; private set; }
        public alvevanLogMsgType MsgType { get; private set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
