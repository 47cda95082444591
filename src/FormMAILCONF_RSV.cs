/*
 * Supplies the shared settings form with receive-side key names, in host, port, ID, password and
 * SSL order.
 */
namespace L_Note
{
    /// <summary>
    /// メール受信設定（MailImap が読む）
    /// </summary>
    public class FormMAILCONF_RSV : FormMailConfBase
    {
        public FormMAILCONF_RSV() : base("メール受信設定", "Host_Receiv", "Port_Receiv", "ToID_Receiv", "ToPWD_Receiv", "SSL_Receiv")
        {
        }
    }
}
