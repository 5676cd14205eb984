/*
 * Each call builds a new message object, copies its arguments into that object's fields and passes
 * it to the inherited SendMessage. Nothing is kept between calls.
 */
namespace TinyFarm.System
{
    /// <summary>
    /// Sends the system messages: keep-alive pings and client reports.
    /// </summary>
    public class SystemMessageSender : BasedMessageSender
    {
        public void CsSystemKeepAlive(string clientTimeMillis, string pingTimeMillis)
        {
            var cs = new CsSystemKeepAlive();
            cs.clientTimeMillis = clientTimeMillis;
            cs.pingTimeMillis = pingTimeMillis;
            SendMessage(cs);
        }

        /// <summary>
        /// Values left out are sent as null. For example, the red_gift report passes only one
        /// value, so value2 and value3 stay null.
        /// </summary>
        public void CsSystemClientReport(string key, string value = null, string value2 = null, string value3 = null)
        {
            var cs = new CsSystemClientReport();
            cs.key = key;
            cs.value = value;
            cs.value2 = value2;
            cs.value3 = value3;
            SendMessage(cs);
        }
    }
}
