/*
 * Supplies the shared settings form with the send-side key names that FormMAILDETAIL reads.
 */
namespace L_Note
{
    /// <summary>
    /// メール送信設定
    /// </summary>
    public class FormMAILCONF : FormMailConfBase
    {
        public FormMAILCONF() : base("メール送信設定", "Host_Send", "Port_Send", "FromID_Send", "FromPWD_Send", "SSL_Send")
        {
        }
    }
}
