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

        public void CsSystemClientReport(string key, string value = null, string value2 = null, string value3 = null,
            string value4 = null, string value5 = null)
        {
            var cs = new CsSystemClientReport();
            cs.key = key;
            cs.value = value;
            cs.value2 = value2;
            cs.value3 = value3;
            cs.value4 = value4;
            cs.value5 = value5;
            SendMessage(cs);
        }
    }
}
